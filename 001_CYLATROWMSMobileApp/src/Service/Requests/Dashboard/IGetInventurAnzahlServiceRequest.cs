namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Stocktake figures since the start date.
    /// </summary>
    public interface IGetInventurAnzahlServiceRequest : IServiceDatetimeDataSinceListRequest
    {
    }
}
