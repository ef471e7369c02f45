namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Books one picked article in rolling picking.
    /// </summary>
    public interface IPickArtikelServiceRequest : Kommissionierung.IPickArtikelServiceRequest
    {
    }
}
