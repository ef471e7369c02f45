/*
 * List request for the WarenLagerPlatzArtikel entries of one ArtikelId.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IFindAllWarenLagerPlatzByArtikel : IServiceListRequest<WarenLagerPlatzArtikel>
    {
        int ArtikelId { get; set; }
    }
}
