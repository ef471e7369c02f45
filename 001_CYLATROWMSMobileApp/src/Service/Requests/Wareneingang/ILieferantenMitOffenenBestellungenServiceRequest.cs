/*
 * List request for Lieferant entries selected by an array of ArtikelNummern strings.
 */
using CYLATRO.WMS.MobileApp.Model.Lieferant;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILieferantenMitOffenenBestellungenServiceRequest : IServiceListRequest<Lieferant>
    {
        string[] ArtikelNummern { get; set; }
    }
}
