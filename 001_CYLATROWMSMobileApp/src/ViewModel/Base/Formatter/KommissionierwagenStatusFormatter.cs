/*
 * Localizes KommissionierwagenStatus enum values through the key scheme inherited from
 * EnumFormatter: type name, underscore and value name.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class KommissionierwagenStatusFormatter : EnumFormatter<KommissionierwagenStatus>, IKommissionierwagenStatusFormatter
    {
        public KommissionierwagenStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
