/*
 * Plain IServiceRequest with no typed result, carrying only the LieferantenBestellungKey to act
 * on.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    public interface ICompleteBestellungenServiceRequest : IServiceRequest
    {
        int LieferantenBestellungKey { get; set; }
    }
}
