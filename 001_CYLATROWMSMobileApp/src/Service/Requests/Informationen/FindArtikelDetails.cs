/*
 * Fetches all detail entries of one article from IArtikelService.GetAllArtikelDetails, keyed by
 * ArtikelId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
  public class FindArtikelDetails : ServiceListRequest<ArtikelDetail>,
                                    IFindArtikelDetails
  {
    public FindArtikelDetails(IServiceProvider serviceProvider) : base(serviceProvider) { }
    
    public int ArtikelId { get; set; }

    /// <summary>
    /// offset and limit are not forwarded, so each call asks for the full detail list of ArtikelId
    /// in one go.
    /// </summary>
    protected override Task<List<ArtikelDetail>> FetchList(int offset, int limit)
    {
      return ServiceProvider.GetInstance<IArtikelService>().GetAllArtikelDetails(
          CancellationTokenSource.Token, ArtikelId);
    }
  }
}
