/*
 * List request of Zustand entries, with an int ArtikelId as input.
 */
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public interface IFindZustandByArtikel : IServiceListRequest<Zustand>
    {
        int ArtikelId { get; set; }
    }
}
