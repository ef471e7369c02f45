/*
 * Localizes SortDirection enum values through the key scheme inherited from EnumFormatter: type
 * name, underscore, value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class SortDirectionFormatter : EnumFormatter<SortDirection>, ISortDirectionFormatter
    {
        public SortDirectionFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
