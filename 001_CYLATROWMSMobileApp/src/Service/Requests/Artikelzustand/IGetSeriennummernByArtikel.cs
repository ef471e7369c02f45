/*
 * List request of Seriennummer entries, with an int ArtikelId as input.
 */
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public interface IGetSeriennummernByArtikel  : IServiceListRequest<Seriennummer>
    {
        int ArtikelId { get; set; }
    }
}
