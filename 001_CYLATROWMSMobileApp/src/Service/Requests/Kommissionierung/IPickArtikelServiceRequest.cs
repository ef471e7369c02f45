/*
 * Object request returning PickDaten that sends one PickArtikelInfo for PicklistenId, the same
 * shape as IFuelleBoxServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface IPickArtikelServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int PicklistenId { get; set; }
        PickArtikelInfo ArtikelInfo { get; set; }
    }
}
