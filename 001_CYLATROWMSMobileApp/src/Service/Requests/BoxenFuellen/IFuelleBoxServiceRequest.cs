/*
 * Request pairing a PicklistenId with a BoxenFuellenArtikelInfo, whose result type through
 * IServiceObjectRequest is BoxenFuellenDaten.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;


namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public interface IFuelleBoxServiceRequest : IServiceObjectRequest<BoxenFuellenDaten>
    {
        int PicklistenId { get; set; }
        BoxenFuellenArtikelInfo ArtikelInfo { get; set; }
    }
}
