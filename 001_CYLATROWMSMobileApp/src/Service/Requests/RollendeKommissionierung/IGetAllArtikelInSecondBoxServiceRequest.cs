namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Articles in the second of two boxes.
    /// </summary>
    public interface IGetAllArtikelInSecondBoxServiceRequest : IGetAllArtikelInBoxServiceRequest
    {
    }
}
