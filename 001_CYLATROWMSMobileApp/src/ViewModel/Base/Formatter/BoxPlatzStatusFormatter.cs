/*
 * Localizes BoxPlatzStatus enum values through the key scheme inherited from EnumFormatter: type
 * name, underscore, value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class BoxPlatzStatusFormatter : EnumFormatter<BoxPlatzStatus>, IBoxPlatzStatusFormatter
    {
        public BoxPlatzStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
