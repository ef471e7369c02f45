namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// All articles on one place, searched by keyword.
    /// </summary>
    public interface IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest : IGetAllArtikelAufWarenLagerPlatzServiceRequest
    {
    }
}
