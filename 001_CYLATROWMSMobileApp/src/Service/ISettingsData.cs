/*
 * Holds the app settings: the mobile server list with the current server, Bluetooth
 * auto-connection, sound, keyboard and input options, timeouts, dashboard widgets and Nachschub
 * sorting. It raises PropertyChanged and, separately, OnCurrentMobileServerChanged. The Set
 * methods each take one value for the current server, whereas SaveMobileServer and
 * RemoveMobileServer take a whole MobileServer.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface ISettingsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept apart from PropertyChanged, so listeners can subscribe to changes of
        /// CurrentMobileServer alone.
        /// </summary>
        event Action OnCurrentMobileServerChanged;

        MobileServer CurrentMobileServer { get; set; }
        ObservableCollection<MobileServer> MobileServers { get; }
        bool BluetoothAutoConnectionEnabled { get; set; }
        BluetoothDeviceDescription LatestBluetoothDevice { get; set; }
        bool AutoFocusEnabled { get; set; }
        bool SpeakerEnabled { get; set; }
        bool ControlSoundEnabled { get; set; }
        bool ReadySoundEnabled { get; set; }
        bool ErrorSoundEnabled { get; set; }
        bool ConfirmationSoundEnabled { get; set; }
        bool KeyboardVisible { get; set; }
        bool QuantityPrefixEnabled { get; set; }
        bool NumPadAutoOpenEnabled { get; set; }
        MengenEingabeLayout EingabeLayout { get; set; }
        int ConnectionTimeout { get; set; }
        int BoxenBestaetigungDuration { get; set; }
        bool AutoBoxenBestaetigungEnabled { get; set; }
        /// <summary>
        /// The widget properties have no setters, so callers change their settings on the widget
        /// objects rather than by replacing them.
        /// </summary>
        CategoryWidget Pickliste { get; }
        DateTimeWidget Paket { get; }
        DateTimeWidget Auftrag { get; }
        Widget Inventur { get; }
        CategoryWidget Versandboxen { get; }
        CategoryWidget Pickwagen { get; }
        NachschubSortierung NachschubSortierung { get; set; }
        SortDirection NachschubSortierungReihenfolge { get; set; }
        bool NachschubPlatzSortEinlagerungsdatumEnabled { get; set; }
        bool FeedbackSendAnonymisedEnabled { get; set; }

        bool HasMobileServer();
        bool HasMobileServerWithToken();
        void SaveMobileServer(MobileServer mobileServer);
        void SetCurrentMobileServerToken(string token);
        void SetCurrentMobileServerLastLoginUserName(string userName);
        void SetCurrentMobileServerUserContactDetails(Model.Benutzer.BenutzerContactDetails contactDetails);
        void SetCurrentMobileServerVersion(string version);
        void RemoveMobileServer(MobileServer mobileServer);
        /// <summary>
        /// Takes a System.Version minimum and answers whether the current server's version reaches
        /// it.
        /// </summary>
        bool CurrentMobileServerVersionIsAtLeast(Version minVersion);
    }
}
