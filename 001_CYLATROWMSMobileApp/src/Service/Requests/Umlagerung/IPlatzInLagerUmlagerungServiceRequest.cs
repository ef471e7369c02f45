/*
 * Object request returning LagerWarenBuchungSuccessfull that moves a LagerWarenBuchung from
 * QuellplatzKey to ZielLagerKey, a Lager key where IPlatzUmlagerungServiceRequest takes a
 * ZielplatzKey.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IPlatzInLagerUmlagerungServiceRequest : IServiceObjectRequest<LagerWarenBuchungSuccessfull>
    {
        int QuellplatzKey { get; set; }
        int ZielLagerKey { get; set; }
        LagerWarenBuchung LagerWarenBuchung { get; set; }
    }
}
