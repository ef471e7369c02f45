/*
 * Object request for the Vorgabe of one ArtikelId, sharing key and result type with
 * IChangeVorgabeplatzServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IGetVorgabeplatzByArtikelServiceRequest : IServiceObjectRequest<Vorgabe>
    {
        int ArtikelId { get; set; }
    }
}
