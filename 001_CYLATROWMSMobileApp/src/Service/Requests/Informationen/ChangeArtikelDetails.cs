/*
 * Sends changed article details to IArtikelService.ChangeArtikelDetails. ArtikelId and
 * ArtikelDetail are read only when FetchData runs, so both must be set before the request is
 * executed.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
  public class ChangeArtikelDetails : ServiceRequest, IChangeArtikelDetails
  {
    public ChangeArtikelDetails(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public int ArtikelId { get; set; }

    public ArtikelDetail ArtikelDetail { get; set; }

    protected override Task FetchData()
    {
      return ServiceProvider.GetInstance<IArtikelService>().ChangeArtikelDetails(
          CancellationTokenSource.Token, ArtikelId,
          ArtikelDetail);
    }
  }
}
