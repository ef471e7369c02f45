/*
 * Localizes PicklistenStatus enum values through the key scheme inherited from EnumFormatter: type
 * name, underscore, value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class PicklistenStatusFormatter : EnumFormatter<PicklistenStatus>, IPicklistenStatusFormatter
    {
        public PicklistenStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
