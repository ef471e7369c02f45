/*
 * Narrows IEingelagerteArtikelServiceRequest with a LieferantId, inheriting its list result and
 * its event.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelDesLieferantenServiceRequest : IEingelagerteArtikelServiceRequest
    {
        int LieferantId { get; set; }
    }
}
