/*
 * Object request for a Nachschubliste keyed by a MobileNachschublisteType, the same type that
 * selects items in IGetAllArtikelAufNachschublisteServiceRequest.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public interface IGetNachschublisteMengeServiceRequest : IServiceObjectRequest<Nachschubliste>
    {
        MobileNachschublisteType NachschublisteType { get; set; }
    }
}
