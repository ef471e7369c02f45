using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for MobileNachschublisteType values.
    /// </summary>
    public interface INachschubTypeFormatter : IEnumFormatter<MobileNachschublisteType>
    {
    }
}
