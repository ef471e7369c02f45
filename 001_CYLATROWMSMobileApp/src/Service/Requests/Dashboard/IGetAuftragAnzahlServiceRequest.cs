namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Number of orders per period.
    /// </summary>
    public interface IGetAuftragAnzahlServiceRequest : IServiceDatetimeDataListRequest
    {
    }
}
