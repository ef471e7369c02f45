/*
 * Object request returning WarenBuchungSuccessfull for one SingleWarenBuchung at LagerPlatzKey;
 * IPlusbuchungServiceRequest has the identical shape.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung
{
    public interface IMinusbuchungServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
    {
        int LagerPlatzKey { get; set; }

        SingleWarenBuchung WarenBuchung { get; set; }
    }
}
