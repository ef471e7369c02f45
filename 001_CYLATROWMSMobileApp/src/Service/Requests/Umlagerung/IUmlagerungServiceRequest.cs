/*
 * Object request returning EinlagerungResult, the result type IEinlagerungServiceRequest also
 * uses, for a SammelWarenBuchung from QuellplatzKey to ZielplatzKey.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IUmlagerungServiceRequest : IServiceObjectRequest<EinlagerungResult>
    {
        int QuellplatzKey { get; set; }
        int ZielplatzKey { get; set; }
        SammelWarenBuchung SammelWarenBuchung { get; set; }
    }
}
