/*
 * Declares the settings menu: read access to the settings data and one selection method per
 * settings section, from server and Bluetooth to input layout and dashboard.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface ISettingsDomain : IDomainModel, INotifyPropertyChanged
    {
        ISettingsData SettingsData { get; }
        void OnServerSelected();
        void OnBluetoothSelected();
        void OnFeedbackSelected();
        void OnLogSelected();
        void OnSoundsSelected();
        void OnInputSelected();
        void OnMengenEingabeLayoutSelected();
        void OnDashboardSelected();
    }
}
