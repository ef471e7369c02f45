/*
 * Localizes LagerPlatzTyp enum values through the key scheme inherited from EnumFormatter, so keys
 * start with LagerPlatzTyp_.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class WarenLagerPlatzTypFormatter : EnumFormatter<LagerPlatzTyp>, IWarenLagerPlatzTypFormatter
    {
        public WarenLagerPlatzTypFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
