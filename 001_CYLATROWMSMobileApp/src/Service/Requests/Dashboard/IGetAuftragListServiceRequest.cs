namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// List of the orders behind the order figures.
    /// </summary>
    public interface IGetAuftragListServiceRequest : IDatetimeDataPreviewServiceListRequest
    {
    }
}
