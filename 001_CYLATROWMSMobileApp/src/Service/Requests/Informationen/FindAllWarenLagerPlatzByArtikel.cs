/*
 * Loads the storage places that hold one article, page by page, from
 * ILagerPlatzService.GetAllWarenLagerPlatzByArtikel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
  public class FindAllWarenLagerPlatzByArtikel : ServiceListRequest<WarenLagerPlatzArtikel>,
                                                 IFindAllWarenLagerPlatzByArtikel
  {
    public FindAllWarenLagerPlatzByArtikel(IServiceProvider serviceProvider) : base(serviceProvider)
    {
      // Append mode is switched on and Limit is 10. FetchList forwards the offset and limit it
      // receives unchanged together with ArtikelId, so the service does the paging, and ArtikelId
      // should stay the same across pages.
      IsAppendEnabled = true;
      Limit           = 10;
    }

    public int ArtikelId { get; set; }

    protected override Task<List<WarenLagerPlatzArtikel>> FetchList(int offset, int limit)
    {
      return ServiceProvider
              .GetInstance<ILagerPlatzService>()
              .GetAllWarenLagerPlatzByArtikel(
                  CancellationTokenSource.Token, ArtikelId, offset, limit);
    }
  }
}
