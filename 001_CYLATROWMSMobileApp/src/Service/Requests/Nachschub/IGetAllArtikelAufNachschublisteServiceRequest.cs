/*
 * List request for ArtikelAufNachschubliste items, set by a MobileNachschublisteType from the
 * Data.Contracts transfer objects, a NachschubSortierung with a SortDirection, a FiFo flag and an
 * int StartPlatz.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public interface IGetAllArtikelAufNachschublisteServiceRequest : IServiceListRequest<ArtikelAufNachschubliste>
    {
        MobileNachschublisteType Type { get; set; }
        NachschubSortierung Sortierung { get; set; }
        SortDirection Direction { get; set; }
        bool FiFo { get; set; }
        int StartPlatz { get; set; }
    }
}
