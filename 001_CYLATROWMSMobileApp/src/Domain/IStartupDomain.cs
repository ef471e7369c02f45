/*
 * Declares the startup screen state: the current user and selected mobile server, loading users,
 * and login by password or by token, plus an enum for choosing between order and supplier mode.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IStartupDomain : IDomainModel, INotifyPropertyChanged
    {
        IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; }
        ISettingsData SettingsData { get; }
        Benutzer CurrentUser { get; set; }
        MobileServer SelectedMobileServer { get; set; }

        void Login(string password);
        void AuthorizeByToken();
        void GetUsers();
        void SelectSettings();
    }

    /// <summary>
    /// Declared beside IStartupDomain, but not used by it, with two values, Bestellung and
    /// Lieferant.
    /// </summary>
    public enum BestellungOrLieferantDomainMode
    {
        Bestellung,
        Lieferant
    }
}
