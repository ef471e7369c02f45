/*
 * Object request for PickDetails, identified by the triple of PicklistenId, ArtikelId and PlatzId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface IGetPickDetailsServiceRequest : IServiceObjectRequest<PickDetails>
    {
        int PicklistenId { get; set; }
        int ArtikelId { get; set; }
        int PlatzId { get; set; }
    }
}
