/*
 * List request of ArtikelInBox items, with the place given as an int PlatzId.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IGetAllArtikelInBoxServiceRequest : IServiceListRequest<ArtikelInBox>
    {
        int PlatzId { get; set; }
    }
}
