/*
 * Narrows IEingelagerteArtikelServiceRequest with a BestellungId, inheriting its list result and
 * its OnDidAppendEinlagerungsInfos event.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelDerBestellungServiceRequest : IEingelagerteArtikelServiceRequest
    {
        int BestellungId { get; set; }
    }
}
