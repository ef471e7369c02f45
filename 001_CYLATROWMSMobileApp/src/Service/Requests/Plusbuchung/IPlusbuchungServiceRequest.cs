/*
 * Object request returning WarenBuchungSuccessfull for one SingleWarenBuchung at LagerPlatzKey,
 * shaped exactly like IMinusbuchungServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung
{
    public interface IPlusbuchungServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
    {
        int LagerPlatzKey { get; set; }

        SingleWarenBuchung WarenBuchung { get; set; }
    }
}
