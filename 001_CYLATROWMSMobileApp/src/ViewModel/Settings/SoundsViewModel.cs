/*
 * Shows the sound settings page, whose four on/off switches read and write the shared SettingsData
 * rather than fields of their own. Setting a switch while the page is shown plays the matching
 * sound as a preview. A handler on SettingsData.PropertyChanged re-raises change notifications for
 * those four properties, so bindings follow changes made to SettingsData from anywhere. All labels
 * are localized once in the constructor.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class SoundsViewModel : Base.PageViewModel
    {
        #region constructors

        public SoundsViewModel(
            Base.IPageViewModelParams parameters,
            ISettingsDomain domainModel
        ) : base(parameters)
        {
            // domainModel must not be null; it is only stored.
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            // Subscribed in the constructor, so forwarding is active whether or not the page is
            // shown.
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;

            Title = LocalizationProvider.Localize("Sounds_Title");
            SpeakerGroupTitle = LocalizationProvider.Localize("Sounds_Speaker_Group_Title");
            SpeakerTitle = LocalizationProvider.Localize("Sounds_Speaker_Title");
            SpeakerDescription = LocalizationProvider.Localize("Sounds_Speaker_Description");
            SoundsGroupTitle = LocalizationProvider.Localize("Sounds_Group_Title");
            ControlSoundTitle = LocalizationProvider.Localize("Sounds_ControlSound_Title");
            ControlSoundDescription = LocalizationProvider.Localize("Sounds_ControlSound_Description");
            ReadySoundTitle = LocalizationProvider.Localize("Sounds_ReadySound_Title");
            ReadySoundDescription = LocalizationProvider.Localize("Sounds_ReadySound_Description");
            ErrorSoundTitle = LocalizationProvider.Localize("Sounds_ErrorSound_Title");
            ErrorSoundDescription = LocalizationProvider.Localize("Sounds_ErrorSound_Description");
            ConfirmationSoundTitle = LocalizationProvider.Localize("Sounds_ConfirmationSound_Title");
            ConfirmationSoundDescription = LocalizationProvider.Localize("Sounds_ConfirmationSound_Description");
        }

        #endregion

        #region public properties

        public string SpeakerGroupTitle { get; set; }

        public string ConfirmationSoundDescription { get; set; }

        public bool ControlSoundEnabled
        {
            // The setting lives only in SettingsData; this property neither stores nor raises a
            // change itself and relies on SettingsData_PropertyChanged for notification.
            get => SettingsData.ControlSoundEnabled;
            set
            {
                SettingsData.ControlSoundEnabled = value;
                // HasAppearance keeps sounds from playing when the value is set while the page is
                // not shown; while it is shown, the sound plays for both switching on and
                // switching off.
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Control);
                }
            }
        }

        public bool ReadySoundEnabled
        {
            // Works like ControlSoundEnabled, backed by SettingsData.ReadySoundEnabled and
            // previewing the Ready sound.
            get => SettingsData.ReadySoundEnabled;
            set
            {
                SettingsData.ReadySoundEnabled = value;
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Ready);
                }
            }
        }

        public bool ErrorSoundEnabled
        {
            // Same pattern, backed by SettingsData.ErrorSoundEnabled and previewing the Error
            // sound.
            get => SettingsData.ErrorSoundEnabled;
            set
            {
                SettingsData.ErrorSoundEnabled = value;
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Error);
                }
            }
        }

        public bool ConfirmationSoundEnabled
        {
            get => SettingsData.ConfirmationSoundEnabled;
            set
            {
                SettingsData.ConfirmationSoundEnabled = value;
                if (HasAppearance)
                {
                    // The confirmation switch previews the Success sound.
                    SoundPlayService.PlaySound(SoundPlaySound.Success);
                }
            }
        }

        public string ConfirmationSoundTitle { get; set; }

        public string ErrorSoundDescription { get; set; }

        public string ControlSoundDescription { get; set; }

        /// <summary>
        /// Not assigned in the constructor, so it stays null unless set from outside.
        /// </summary>
        public string BluetoothDescription { get; set; }

        public string SpeakerDescription { get; set; }

        /// <summary>
        /// Get-only, so this title can be assigned only in the constructor.
        /// </summary>
        public string SpeakerTitle { get; }

        public string SoundsGroupTitle { get; }

        public string ControlSoundTitle { get; }

        public string ReadySoundTitle { get; }

        public string ReadySoundDescription { get; }

        public string ErrorSoundTitle { get; }

        #endregion

        #region private methods

        /// <summary>
        /// Maps SettingsData change notifications to this view model's own property names, which
        /// are the same here; changes to any other SettingsData property are ignored.
        /// </summary>
        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ControlSoundEnabled"))
            {
                OnPropertyChanged("ControlSoundEnabled");
            }
            else if (e.PropertyName.Equals("ReadySoundEnabled"))
            {
                OnPropertyChanged("ReadySoundEnabled");
            }
            else if (e.PropertyName.Equals("ErrorSoundEnabled"))
            {
                OnPropertyChanged("ErrorSoundEnabled");
            }
            else if (e.PropertyName.Equals("ConfirmationSoundEnabled"))
            {
                OnPropertyChanged("ConfirmationSoundEnabled");
            }
        }

        #endregion

        #region fields

        /// <summary>
        /// Stored after the null check in the constructor; no other member of this class reads it.
        /// </summary>
        private readonly ISettingsDomain domainModel;

        #endregion
    }
}
