/*
 * Backs the dashboard settings page by exposing localized labels and two fixed choice lists, one
 * of time steps and one of widget types. The constructor localizes every static label once and
 * builds StepsItems with Hour, Day and Month and WidgetTypeItems with Bar and Pie. Each Selected*
 * property reads and writes the inherited SettingsData directly. Its getter finds the list item
 * whose EnumValue equals the stored value, and its setter writes the chosen enum back. The two
 * step setters also rebuild a localized interval description from the formatter's text for the
 * chosen step.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class DashboardSettingsViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Used only to turn the chosen step into text for the interval descriptions.
        /// </summary>
        private readonly ITimeIntervalFormatter timeIntervalFormatter;

        /// <summary>
        /// These description fields are filled only by the step setters, not by the constructor.
        /// </summary>
        private string auftragIntervalDescription;

        private string paketIntervalDescription;

        #endregion

        #region Constructors

        public DashboardSettingsViewModel(
            IPageViewModelParams parameters,
            ITimeIntervalFormatter timeIntervalFormatter)
            : base(parameters)
        {
            this.timeIntervalFormatter = timeIntervalFormatter ?? throw new ArgumentNullException(nameof(timeIntervalFormatter));

            Title = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Title));

            PicklisteTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Pickliste_Title));
            PaketTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Paket_Title));
            AuftragTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Auftrag_Title));
            InventurTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Inventur_Title));
            VersandboxenTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Versandboxen_Title));
            PickwagenTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Pickwagen_Title));

            VisibleTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Visible_Title));
            VisibleDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Visible_Description));
            ListVisibleTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_ListVisible_Title));
            ListVisibleDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_ListVisible_Description));

            IntervalTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Interval_Title));
            StepsTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Steps_Title));
            StepsDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Steps_Description));
            WidgetTypeTitle = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_WidgetType_Title));
            WidgetTypeDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_WidgetType_Description));

            // Items are created through CreateSubViewModel with the enum value as argument, and
            // this list's contents bound every step a getter below can match.
            StepsItems = new ObservableRangeCollection<EnumViewModel<TimeInterval, ITimeIntervalFormatter>>
            {
                CreateSubViewModel<EnumViewModel<TimeInterval, ITimeIntervalFormatter>>(TimeInterval.Hour),
                CreateSubViewModel<EnumViewModel<TimeInterval, ITimeIntervalFormatter>>(TimeInterval.Day),
                CreateSubViewModel<EnumViewModel<TimeInterval, ITimeIntervalFormatter>>(TimeInterval.Month)
            };

            // As with StepsItems, these two values are the only widget types the getters below can
            // match.
            WidgetTypeItems = new ObservableRangeCollection<EnumViewModel<WidgetType, IWidgetTypeFormatter>>
            {
                CreateSubViewModel<EnumViewModel<WidgetType, IWidgetTypeFormatter>>(WidgetType.Bar),
                CreateSubViewModel<EnumViewModel<WidgetType, IWidgetTypeFormatter>>(WidgetType.Pie)
            };
        }

        #endregion

        #region Properties

        public string PicklisteTitle { get; }
        public string PaketTitle { get; }
        public string AuftragTitle { get; }
        public string InventurTitle { get; }
        public string VersandboxenTitle { get; }
        public string PickwagenTitle { get; }
        public string VisibleTitle { get; }
        public string VisibleDescription { get; }
        public string ListVisibleTitle { get; }
        public string ListVisibleDescription { get; }
        public string IntervalTitle { get; }
        public string PaketIntervalDescription { get => paketIntervalDescription; private set => Set(ref paketIntervalDescription, value); }
        public string AuftragIntervalDescription { get => auftragIntervalDescription; private set => Set(ref auftragIntervalDescription, value); }
        public string StepsTitle { get; }
        public string StepsDescription { get; }
        public string WidgetTypeTitle { get; }
        public string WidgetTypeDescription { get; }
        public ObservableRangeCollection<EnumViewModel<TimeInterval, ITimeIntervalFormatter>> StepsItems { get; }
        public ObservableRangeCollection<EnumViewModel<WidgetType, IWidgetTypeFormatter>> WidgetTypeItems { get; }

        /// <summary>
        /// The same StepsItems list serves both the Auftrag and the Paket step pickers; only the
        /// SettingsData section each property reads and writes differs.
        /// </summary>
        public EnumViewModel<TimeInterval, ITimeIntervalFormatter> SelectedAuftragStep
        {
            // First throws InvalidOperationException if SettingsData.Auftrag.Step holds a value
            // other than Hour, Day or Month, so the stored step must stay within StepsItems.
            get => StepsItems.First(s => s.EnumValue == SettingsData.Auftrag.Step);
            set
            {
                // A null value, which a picker may push, is ignored, leaving both the stored step
                // and the description as they were.
                if (value != null)
                {
                    SettingsData.Auftrag.Step = value.EnumValue;
                    // For example, choosing Day stores Day in SettingsData.Auftrag.Step and sets
                    // AuftragIntervalDescription to the localized interval description with the
                    // formatter's text for Day inserted.
                    AuftragIntervalDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Interval_Description), timeIntervalFormatter.FormatEnum(value.EnumValue));
                }
            }
        }

        public EnumViewModel<TimeInterval, ITimeIntervalFormatter> SelectedPaketStep
        {
            // The lookup throws in the same way if SettingsData.Paket.Step is outside StepsItems.
            get => StepsItems.First(s => s.EnumValue == SettingsData.Paket.Step);
            set
            {
                if (value != null)
                {
                    SettingsData.Paket.Step = value.EnumValue;
                    // This repeats the Auftrag case but writes PaketIntervalDescription.
                    PaketIntervalDescription = LocalizationProvider.Localize(nameof(Resources.Localization.Settings_Dashboard_Interval_Description), timeIntervalFormatter.FormatEnum(value.EnumValue));
                }
            }
        }

        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedPicklisteWidgetType
        {
            // The lookup throws if SettingsData.Pickliste.WidgetType is neither Bar nor Pie.
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Pickliste.WidgetType);
            set
            {
                // Unlike the step setters, the widget type setters only store the value and update
                // no description text.
                if (value != null)
                {
                    SettingsData.Pickliste.WidgetType = value.EnumValue;
                }
            }
        }

        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedVersandboxWidgetType
        {
            // The getter and setter read and write the SettingsData section named Versandboxen, in
            // the plural, which differs from the property's singular name.
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Versandboxen.WidgetType);
            set
            {
                if (value != null)
                {
                    SettingsData.Versandboxen.WidgetType = value.EnumValue;
                }
            }
        }

        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedPickwagenWidgetType
        {
            // The lookup throws if SettingsData.Pickwagen.WidgetType is neither Bar nor Pie.
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Pickwagen.WidgetType);
            set
            {
                if (value != null)
                {
                    SettingsData.Pickwagen.WidgetType = value.EnumValue;
                }
            }
        }

        #endregion
    }
}
