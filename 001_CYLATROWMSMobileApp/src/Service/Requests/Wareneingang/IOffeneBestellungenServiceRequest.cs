/*
 * List request for LieferantenBestellung entries selected by an ArtikelNummern array, like the
 * Lieferant lookup beside it.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffeneBestellungenServiceRequest : IServiceListRequest<LieferantenBestellung>
    {
        string[] ArtikelNummern { get; set; }
    }
}
