/*
 * Localizes LagerPlatzStatus enum values through the key scheme inherited from EnumFormatter, so
 * keys start with LagerPlatzStatus_.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class WarenLagerPlatzStatusFormatter : EnumFormatter<LagerPlatzStatus>, IWarenLagerPlatzStatusFormatter
    {
        public WarenLagerPlatzStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
