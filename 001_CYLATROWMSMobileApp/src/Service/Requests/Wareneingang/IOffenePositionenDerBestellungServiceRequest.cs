/*
 * Combines IFindArtikelFromBestellungServiceRequest and
 * IFindArtikelByArtikelSpeicherServiceRequest over ArtikelFromBestellung, and adds a BestellungId.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffenePositionenDerBestellungServiceRequest : IFindArtikelFromBestellungServiceRequest, IFindArtikelByArtikelSpeicherServiceRequest<ArtikelFromBestellung>
    {
        int BestellungId { get; set; }
    }
}
