/*
 * List request that returns ArtikelDetail items, not a single object, for one ArtikelId.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IFindArtikelDetails : IServiceListRequest<ArtikelDetail>
    {
        int ArtikelId { get; set; }
    }
}
