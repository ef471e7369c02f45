/*
 * Declares managing a list of mobile servers: the settings data, exposed read-only, beside calls
 * to select, add and delete an entry.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IMobileServerListDomain : IDomainModel, INotifyPropertyChanged
    {
        ISettingsData SettingsData { get; }
        void SelectMobileServerInList(MobileServer mobileServer);
        /// <summary>
        /// Takes no argument, unlike the select and delete calls.
        /// </summary>
        void AddMobileServerToList();
        void DeleteMobileServer(MobileServer mobileServer);
    }
}
