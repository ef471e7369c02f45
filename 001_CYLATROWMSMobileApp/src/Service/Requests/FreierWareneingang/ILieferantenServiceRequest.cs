using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <summary>
    /// Lists all suppliers, page by page.
    /// </summary>
    public interface ILieferantenServiceRequest : IServiceListRequest<Lieferant>
    {
    }
}
