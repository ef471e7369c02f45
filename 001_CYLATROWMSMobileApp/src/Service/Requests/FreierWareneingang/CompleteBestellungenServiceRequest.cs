/*
 * Completes a supplier order on the server: the caller sets LieferantenBestellungKey, and
 * FetchData passes it with the request's cancellation token to
 * IBestellungService.CompleteBestellung, which returns no data.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
  public class CompleteBestellungenServiceRequest : ServiceRequest, ICompleteBestellungenServiceRequest
  {
    public CompleteBestellungenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

    public int LieferantenBestellungKey { get; set; }
    
    protected override Task FetchData()
    {
      return ServiceProvider.GetInstance<IBestellungService>().CompleteBestellung(CancellationTokenSource.Token, LieferantenBestellungKey);
    }
  }
}
