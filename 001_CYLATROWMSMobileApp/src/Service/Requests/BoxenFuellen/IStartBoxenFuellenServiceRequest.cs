/*
 * Request with one text key, PicklisteOrBestellNr, yielding BoxenFuellenDaten like
 * IFuelleBoxServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public interface IStartBoxenFuellenServiceRequest : IServiceObjectRequest<BoxenFuellenDaten>
    {
        string PicklisteOrBestellNr { get; set; }
    }
}
