namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Articles in the first of two boxes.
    /// </summary>
    public interface IGetAllArtikelInFirstBoxServiceRequest : IGetAllArtikelInBoxServiceRequest
    {
    }
}
