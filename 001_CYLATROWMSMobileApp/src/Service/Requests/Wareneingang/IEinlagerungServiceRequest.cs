/*
 * Object request returning EinlagerungResult for one Einlagerung at LagerPlatzKey;
 * IFreierWareneingangServiceRequest takes the same inputs but returns FreierWareneingangResult.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEinlagerungServiceRequest : IServiceObjectRequest<EinlagerungResult>
    {
        int LagerPlatzKey { get; set; }

        Einlagerung Einlagerung { get; set; }
    }
}
