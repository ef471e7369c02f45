namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Number of packages per period.
    /// </summary>
    public interface IGetPaketeAnzahlServiceRequest : IServiceDatetimeDataListRequest
    {
    }
}
