/*
 * List request for LieferantenBestellung items, selected by the int key in LieferanktKey.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;


namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    public interface IFindOffeneBestellungenServiceRequest : IServiceListRequest<LieferantenBestellung>
    {
        int LieferanktKey { get; set; }
    }
}
