/*
 * Backs the input settings page. It fills localized titles and descriptions once, exposes values
 * from the shared SettingsData as bindable properties, and writes user choices straight back into
 * SettingsData. The constructor subscribes to SettingsData.PropertyChanged, so a change of the
 * quantity-entry layout rebuilds the layout description and a change of the box confirmation
 * duration is re-announced as the seconds property; Dispose removes that subscription. The two
 * sort pickers map between enum items built in the constructor and the enum values stored in
 * SettingsData. The layout itself is picked elsewhere, reached through the domain model's
 * OnMengenEingabeLayoutSelected.
 */
using System;
using System.Linq;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class InputSettingsViewModel : PageViewModel
    {
        #region private fields

        /// <summary>
        /// Domain model the layout command reports to; it is required, and the constructor throws
        /// ArgumentNullException on null.
        /// </summary>
        private readonly ISettingsDomain domainModel;
        private string mengenEingabeLayoutDescription;

        #endregion

        #region public methods

        public InputSettingsViewModel(IPageViewModelParams parameters, ISettingsDomain domainModel) : base(parameters)
        {
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            // Subscribed before the description is first built. The handler keeps
            // MengenEingabeLayoutDescription and BoxenBestaetigungInSeconds in step with later
            // SettingsData changes, and Dispose detaches it.
            this.SettingsData.PropertyChanged += SettingsData_PropertyChanged;
            this.Title = this.LocalizationProvider.Localize("InputSettings_Title");
            this.KeyboardTitle = this.LocalizationProvider.Localize("InputSettings_Keyboard_Title");
            this.KeyboardDescription = this.LocalizationProvider.Localize("InputSettings_Keyboard_Description");
            this.HashPrefixTitle = this.LocalizationProvider.Localize("InputSettings_HashPrefixTitle");
            this.HashPrefixDescription = this.LocalizationProvider.Localize("InputSettings_HashPrefix_Description");
            this.NumPadTitle = this.LocalizationProvider.Localize("InputSettings_NumPad_Title");
            this.NumPadDescription = this.LocalizationProvider.Localize("InputSettings_NumPad_Description");
            this.AutoFocusTitle = this.LocalizationProvider.Localize("InputSettings_AutoFocus_Title");
            this.AutoFocusDescription = this.LocalizationProvider.Localize("InputSettings_AutoFocus_Description");
            this.BoxenBestaetigungTitle = this.LocalizationProvider.Localize("InputSettings_BoxenBestaetigung_Title");
            this.BoxenBestaetigungDescription = this.LocalizationProvider.Localize("InputSettings_BoxenBestaetigung_Description");
            this.AutoBoxenBestaetigungDescription = this.LocalizationProvider.Localize("InputSettings_AutoBoxenBestaetigung_Description");
            this.MengenEingabeLayoutTitle = this.LocalizationProvider.Localize("InputSettings_MengenEingabeLayout_Title");
            // These four texts are fixed strings rather than LocalizationProvider lookups, and
            // their properties are get-only.
            this.NachschubSortTitle = "Nachschub";
            this.NachschubSortDescription = "Sortierung";
            this.NachschubSortDirectionDescription = "Reihenfolge";
            this.NachschubPlatzSortDescription = "Einlagerungsdatum beachten";

            // Builds the description once from the layout currently stored in SettingsData; after
            // this, only the EingabeLayout change handler refreshes it.
            this.UpdateMengenEingabeLayoutDescription();

            #region commands

            this.MengenEingabeLayoutCommand = this.CreateCommand(this.ExecuteMengenEingabeLayoutCommand, nameof(this.MengenEingabeLayoutCommand));

            #endregion

            #region item lists

            // Holds exactly two items, MengeUmzulagern and Lagerplatzsortierung.
            // SelectedNachschubSortItem looks the stored setting up among them, so any sort value
            // SettingsData can hold must appear here.
            this.NachschubSortItems = new ObservableRangeCollection<EnumViewModel<NachschubSortierung, INachschubSortierungFormatter>>
            {
                this.CreateSubViewModel<EnumViewModel<NachschubSortierung, INachschubSortierungFormatter>>(NachschubSortierung.MengeUmzulagern),
                this.CreateSubViewModel<EnumViewModel<NachschubSortierung, INachschubSortierungFormatter>>(NachschubSortierung.Lagerplatzsortierung)
            };

            // Both directions are listed so SelectedNachschubSortDirectionItem finds a match for
            // either ASC or DESC.
            this.NachschubSortDirectionItems = new ObservableRangeCollection<EnumViewModel<SortDirection, ISortDirectionFormatter>>
            {
                this.CreateSubViewModel<EnumViewModel<SortDirection, ISortDirectionFormatter>>(SortDirection.ASC),
                this.CreateSubViewModel<EnumViewModel<SortDirection, ISortDirectionFormatter>>(SortDirection.DESC)
            };

            #endregion
        }

        #endregion

        #region public properties

        public string NumPadDescription { get; set; }

        public string NumPadTitle { get; set; }

        public string AutoFocusDescription { get; set; }

        public string AutoFocusTitle { get; set; }

        public string BoxenBestaetigungDescription { get; set; }

        public string AutoBoxenBestaetigungDescription { get; set; }

        public string BoxenBestaetigungTitle { get; set; }

        public string HashPrefixDescription { get; set; }

        public string HashPrefixTitle { get; set; }

        public string KeyboardDescription { get; set; }

        public string KeyboardTitle { get; set; }

        public string MengenEingabeLayoutTitle { get; set; }

        /// <summary>
        /// Goes through Set because, unlike the plain title and description properties, it is
        /// rewritten whenever the layout changes.
        /// </summary>
        public string MengenEingabeLayoutDescription
        {
            get { return this.mengenEingabeLayoutDescription; }
            set { this.Set(ref this.mengenEingabeLayoutDescription, value); }
        }

        public string NachschubSortDescription { get; }

        public string NachschubSortTitle { get; }

        public string NachschubSortDirectionDescription { get; }

        public string NachschubPlatzSortDescription { get; }

        /// <summary>
        /// Converts the millisecond duration in SettingsData to whole seconds with integer
        /// division: 2500 ms reads as 2, and setting 3 stores 3000. The property raises no
        /// notification itself; the SettingsData handler raises it when BoxenBestaetigungDuration
        /// changes.
        /// </summary>
        public int BoxenBestaetigungInSeconds
        {
            get { return this.SettingsData.BoxenBestaetigungDuration / 1000; }
            set { this.SettingsData.BoxenBestaetigungDuration = value * 1000; }
        }
        /// <summary>
        /// Lower bound offered to the page for the seconds value; the setter above does not enforce
        /// it.
        /// </summary>
        public int MinBoxenBestaetigungInSeconds
        {
            get { return 1; }
        }

        public ObservableRangeCollection<EnumViewModel<NachschubSortierung, INachschubSortierungFormatter>> NachschubSortItems { get; }

        /// <summary>
        /// Derives the selection from SettingsData.NachschubSortierung on every read instead of
        /// storing it. First throws InvalidOperationException if the stored value matches neither
        /// item. A null assignment is ignored and leaves the setting unchanged.
        /// </summary>
        public EnumViewModel<NachschubSortierung, INachschubSortierungFormatter> SelectedNachschubSortItem
        {
            get
            {
                var result = this.NachschubSortItems.First(s => s.EnumValue == this.SettingsData.NachschubSortierung);
                return result;
            }

            set
            {
                if (value != null)
                {
                    this.SettingsData.NachschubSortierung = value.EnumValue;
                }
            }
        }

        public ObservableRangeCollection<EnumViewModel<SortDirection, ISortDirectionFormatter>> NachschubSortDirectionItems { get; }

        /// <summary>
        /// Same lookup as SelectedNachschubSortItem, done against
        /// SettingsData.NachschubSortierungReihenfolge; null assignments are ignored.
        /// </summary>
        public EnumViewModel<SortDirection, ISortDirectionFormatter> SelectedNachschubSortDirectionItem
        {
            get
            {
                var result = this.NachschubSortDirectionItems.First(s => s.EnumValue == this.SettingsData.NachschubSortierungReihenfolge);
                return result;
            }

            set
            {
                if (value != null)
                {
                    this.SettingsData.NachschubSortierungReihenfolge = value.EnumValue;
                }
            }
        }

        #endregion

        #region commands

        public RelayCommand MengenEingabeLayoutCommand { get; }

        #endregion

        #region protected methods

        /// <summary>
        /// Detaches the handler attached in the constructor, so SettingsData no longer holds this
        /// instance or drives updates on it after disposal. The null check skips the detach when
        /// SettingsData is not there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.SettingsData != null))
            {
                this.SettingsData.PropertyChanged -= this.SettingsData_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region private methods

        #region command execution

        /// <summary>
        /// Plays the control sound first and then leaves the layout choice to the domain model.
        /// This page learns of the result only through the EingabeLayout change handler.
        /// </summary>
        private void ExecuteMengenEingabeLayoutCommand()
        {
            this.SoundPlayService.PlaySound(SoundPlaySound.Control);
            this.domainModel.OnMengenEingabeLayoutSelected();
        }

        #endregion

        /// <summary>
        /// Maps the stored layout to its localized name and passes that name as the argument of the
        /// description text. A layout outside the three cases leaves eingabeLayout unchanged from
        /// its initial value, and it is still passed on.
        /// </summary>
        private void UpdateMengenEingabeLayoutDescription()
        {
            string eingabeLayout = string.Empty;
            switch (this.SettingsData.EingabeLayout)
            {
                case MengenEingabeLayout.Layout1:
                    {
                        eingabeLayout = this.LocalizationProvider.Localize("MengenEingabeLayout_Layout1");
                        break;
                    }
                case MengenEingabeLayout.Layout2:
                    {
                        eingabeLayout = this.LocalizationProvider.Localize("MengenEingabeLayout_Layout2");
                        break;
                    }
                case MengenEingabeLayout.Layout3:
                    {
                        eingabeLayout = this.LocalizationProvider.Localize("MengenEingabeLayout_Layout3");
                        break;
                    }
            }

            this.MengenEingabeLayoutDescription = this.LocalizationProvider.Localize("InputSettings_MengenEingabeLayout_Description", eingabeLayout);
        }

        /// <summary>
        /// Handles only two property names and ignores every other SettingsData change; each match
        /// returns right after its update.
        /// </summary>
        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout)))
            {
                this.UpdateMengenEingabeLayoutDescription();
                return;
            }

            if (e.PropertyName.Equals(nameof(SettingsData.BoxenBestaetigungDuration)))
            {
                this.OnPropertyChanged(nameof(this.BoxenBestaetigungInSeconds));
                return;
            }
        }

        #endregion
    }
}
