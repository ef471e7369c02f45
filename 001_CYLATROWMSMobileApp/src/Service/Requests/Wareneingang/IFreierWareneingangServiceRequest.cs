/*
 * Takes the same inputs as IEinlagerungServiceRequest, an Einlagerung at LagerPlatzKey, but is
 * typed to return FreierWareneingangResult.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IFreierWareneingangServiceRequest : IServiceObjectRequest<FreierWareneingangResult>
    {
        int LagerPlatzKey { get; set; }

        Einlagerung Einlagerung { get; set; }
    }
}
