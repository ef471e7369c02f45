/*
 * Localizes TimeInterval enum values through the key scheme inherited from EnumFormatter: type
 * name, underscore, value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class TimeIntervalFormatter : EnumFormatter<TimeInterval>, ITimeIntervalFormatter
    {
        public TimeIntervalFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
