/*
 * List request for the BoxPlatzArtikel entries of one ArtikelId.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IFindBoxByArtikel : IServiceListRequest<BoxPlatzArtikel>
    {
        int ArtikelId { get; set; }
    }
}
