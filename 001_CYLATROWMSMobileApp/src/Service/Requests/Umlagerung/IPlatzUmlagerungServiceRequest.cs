/*
 * Object request returning PlatzWarenBuchungSuccessfull that carries a PlatzWarenBuchung from
 * QuellplatzKey to ZielplatzKey.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IPlatzUmlagerungServiceRequest : IServiceObjectRequest<PlatzWarenBuchungSuccessfull>
    {
        int QuellplatzKey { get; set; }
        int ZielplatzKey { get; set; }
        PlatzWarenBuchung PlatzWarenBuchung { get; set; }
    }
}
