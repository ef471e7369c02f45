/*
 * Answers image queries for an article from the in-memory image collection on the data provider,
 * running each lookup through the base class's DelayedTask with the caller's cancellation token
 * and passing the result to CheckResult before returning it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using ImageModel = CYLATRO.WMS.MobileApp.Model.Image.Image;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
  public class ImageService : Service, IImageService
  {
    public ImageService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
      : base(dataProvider, settingsData, localizationProvider)
    {
    }

    public Task<List<ImageModel>> GetAllImagesByArtikel(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
    {
      return DelayedTask(cancellationToken, () =>
      {
        // Matches images whose Key equals the article id; with no match the list is empty rather
        // than null.
        List<ImageModel> result =  DataProvider.Images.Where(i => i.Key == artikelId).ToList();
        CheckResult(result);
        return result;
      });
    }


    public Task<ImageModel> GetVorschauImageByArtikel(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight)
    {
      return DelayedTask(cancellationToken, () =>
      {
        // Takes the first image with that Key in collection order, or null when none matches.
        ImageModel result =  DataProvider.Images.FirstOrDefault(i => i.Key == artikelId);
        CheckResult(result);
        return result;
      });
    }
  }
}
