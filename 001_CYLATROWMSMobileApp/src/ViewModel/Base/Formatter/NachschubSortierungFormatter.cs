/*
 * Localizes NachschubSortierung enum values through the key scheme inherited from EnumFormatter:
 * type name, underscore, value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class NachschubSortierungFormatter : EnumFormatter<NachschubSortierung>, INachschubSortierungFormatter
    {
        public NachschubSortierungFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
