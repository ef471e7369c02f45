/*
 * Localizes MobileNachschublisteType enum values through the key scheme inherited from
 * EnumFormatter: type name, underscore, value name.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class NachschubTypeFormatter : EnumFormatter<MobileNachschublisteType>, INachschubTypeFormatter
    {
        public NachschubTypeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
