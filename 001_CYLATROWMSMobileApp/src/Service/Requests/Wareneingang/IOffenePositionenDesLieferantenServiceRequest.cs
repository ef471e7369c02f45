/*
 * Has the same two base interfaces as IOffenePositionenDerBestellungServiceRequest, with
 * LieferantId in place of BestellungId.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffenePositionenDesLieferantenServiceRequest : IFindArtikelFromBestellungServiceRequest, IFindArtikelByArtikelSpeicherServiceRequest<ArtikelFromBestellung>
    {
        int LieferantId { get; set; }
    }
}
