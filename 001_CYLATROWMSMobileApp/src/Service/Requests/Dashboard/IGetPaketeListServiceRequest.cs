namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// List of the packages behind the package figures.
    /// </summary>
    public interface IGetPaketeListServiceRequest : IDatetimeDataPreviewServiceListRequest
    {
    }
}
