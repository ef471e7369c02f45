/*
 * Holds the login state, rights, licences and warehouse options of the user and raises
 * PropertyChanged when they change.
 */
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public interface IUserState : INotifyPropertyChanged
    {
        string Username { get; }
        /// <summary>
        /// Username and IsLoggedIn have no setters here, so through this interface Login and Logout
        /// are the way to change them.
        /// </summary>
        bool IsLoggedIn { get; }
        List<Berechtigung.MobileRechtKey> Rechte { get; set; }
        ClientLizenzen Lizenzen { get; set; }
        ClientWarenLagerOptions Options { get; set; }

        void Login(string username);
        void Logout();

        bool HasRight(Berechtigung.MobileRechtKey rechtKey);
        bool HasMhdLizenz();
    }
}
