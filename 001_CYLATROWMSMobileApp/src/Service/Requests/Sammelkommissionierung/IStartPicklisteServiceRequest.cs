/*
 * Object request returning PickDaten from one PicklisteOrBestellNr string, the same input as
 * IStartBoxenFuellenServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IStartPicklisteServiceRequest : IServiceObjectRequest<PickDaten>
    {
        string PicklisteOrBestellNr { get; set; }
    }
}
