/*
 * Backs the main settings page, a menu of entries that each have a localized title and
 * description. Every menu command except the version one plays the control sound and then calls
 * the matching On...Selected method of ISettingsDomain. The version entry shows the display
 * version from IApplicationInfo, read once in the constructor. Selecting it opens an alert with
 * the core library version instead.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class SettingsViewModel : PageViewModel
    {
        #region private fields

        /// <summary>
        /// Source of both version texts: the display version read in the constructor and the core
        /// library version read in OnVersionSelected.
        /// </summary>
        private readonly IApplicationInfo applicationInfo;
        /// <summary>
        /// Receives every menu selection except the version entry; it is required, and the
        /// constructor throws ArgumentNullException on null.
        /// </summary>
        private readonly ISettingsDomain domainModel;

        #endregion

        #region constructors

        public SettingsViewModel(IPageViewModelParams parameters, ISettingsDomain domainModel, IApplicationInfo applicationInfo) : base(parameters)
        {
            this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            this.Title = this.LocalizationProvider.Localize("Settings_Title");
            this.ServerTitle = this.LocalizationProvider.Localize("Settings_Server_Title");
            this.ServerDescription = this.LocalizationProvider.Localize("Settings_Server_Description");
            this.BluetoothTitle = this.LocalizationProvider.Localize("Settings_Bluetooth_Title");
            this.BluetoothDescription = this.LocalizationProvider.Localize("Settings_Bluetooth_Description");
            this.FeedbackTitle = this.LocalizationProvider.Localize("Settings_Feedback_Title");
            this.FeedbackDescription = this.LocalizationProvider.Localize("Settings_Feedback_Description");
            this.FeedbackAnonymTitle = this.LocalizationProvider.Localize("Settings_Feedback_anonym_Title");
            this.FeedbackAnonymDescription = this.LocalizationProvider.Localize("Settings_Feedback_anonym_Description");
            this.VersionTitle = this.LocalizationProvider.Localize("Settings_Version_Title");
            this.LogTitle = this.LocalizationProvider.Localize("Settings_Log_Title");
            this.LogDescription = this.LocalizationProvider.Localize("Settings_Log_Description");
            this.SoundsTitle = this.LocalizationProvider.Localize("Settings_Sounds_Title");
            this.SoundsDescription = this.LocalizationProvider.Localize("Settings_Sounds_Description");
            this.InputTitle = this.LocalizationProvider.Localize("Settings_Input_Title");
            this.InputDescription = this.LocalizationProvider.Localize("Settings_Input_Description");
            this.DashboardTitle = this.LocalizationProvider.Localize("Settings_Dashboard_Title");
            this.DashboardDescription = this.LocalizationProvider.Localize("Settings_Dashboard_Description");

            // Read once here, so VersionValue does not follow later changes for as long as this
            // instance lives.
            this.VersionValue = this.applicationInfo.GetDisplayVersion();

            #region commands

            // Each lambda hands a domain method to ExecuteControlCommand, so the sound plays
            // before the domain reacts. The method group is taken from domainModel, which is
            // assigned above and never changes.
            this.ServerCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnServerSelected), nameof(this.ServerCommand));
            this.BluetoothCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnBluetoothSelected), nameof(this.BluetoothCommand));
            this.FeedbackCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnFeedbackSelected), nameof(this.FeedbackCommand));
            this.LogCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnLogSelected), nameof(this.LogCommand));
            this.SoundsCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnSoundsSelected), nameof(this.SoundsCommand));
            this.InputCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnInputSelected), nameof(this.InputCommand));
            this.DashboardCommand = this.CreateCommand(() => this.ExecuteControlCommand(this.domainModel.OnDashboardSelected), nameof(this.DashboardCommand));
            // Bound directly to OnVersionSelected, so this entry plays no control sound.
            this.VersionCommand = this.CreateCommand(this.OnVersionSelected, nameof(this.VersionCommand));

            #endregion
        }

        #endregion

        #region properties

        /// <summary>
        /// Get-only texts are fixed after construction. The settable ones are plain auto-properties
        /// without change notification, so a later assignment is not reported to the page.
        /// </summary>
        public string DashboardDescription { get; set; }

        public string DashboardTitle { get; set; }

        public string InputDescription { get; set; }

        public string InputTitle { get; set; }

        public string SoundsDescription { get; set; }

        public string SoundsTitle { get; set; }

        public string LogDescription { get; set; }

        public string FeedbackDescription { get; set; }

        public string FeedbackAnonymTitle { get; }

        public string FeedbackAnonymDescription { get; }

        public string BluetoothDescription { get; set; }

        public string ServerDescription { get; set; }

        public string ServerTitle { get; }

        public string BluetoothTitle { get; }

        public string FeedbackTitle { get; }

        public string VersionTitle { get; }

        public string LogTitle { get; }

        public string VersionValue { get; }

        #endregion

        #region commands

        public RelayCommand DashboardCommand { get; }

        public RelayCommand VersionCommand { get; }

        public RelayCommand ServerCommand { get; }

        public RelayCommand BluetoothCommand { get; }

        public RelayCommand FeedbackCommand { get; }

        public RelayCommand LogCommand { get; }

        public RelayCommand SoundsCommand { get; }

        public RelayCommand InputCommand { get; }

        #endregion

        #region private methods

        /// <summary>
        /// Shared wrapper for the menu commands: the sound comes first, then the action. An
        /// exception from execute reaches the command's caller after the sound has already played.
        /// </summary>
        private void ExecuteControlCommand(Action execute)
        {
            this.SoundPlayService.PlaySound(SoundPlaySound.Control);
            execute();
        }

        /// <summary>
        /// Uses the core library version as the alert message, not the display version held in
        /// VersionValue; the last DisplayAlert argument is passed as null.
        /// </summary>
        private void OnVersionSelected()
        {
            string title = this.LocalizationProvider.Localize("Settings_CoreVersion_Alert_Title");
            string version = this.applicationInfo.GetCoreLibraryVersion();
            string closeButtonText = this.LocalizationProvider.Localize("Settings_CoreVersion_Alert_Close_Button");

            this.AlertService.DisplayAlert(title, version, closeButtonText, null);
        }

        #endregion
    }
}
