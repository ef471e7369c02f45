namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <summary>
    /// Lists the stocktakes.
    /// </summary>
    public interface IGetInventurenServiceRequest : IServiceListRequest<Model.Inventur.Inventur>
    {
    }
}
