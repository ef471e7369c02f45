namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Books one picked article in collective picking.
    /// </summary>
    public interface IPickArtikelServiceRequest : Kommissionierung.IPickArtikelServiceRequest
    {
    }
}
