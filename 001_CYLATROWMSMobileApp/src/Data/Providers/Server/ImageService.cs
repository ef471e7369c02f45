/*
 * Builds request paths for the article image endpoints and passes them to the GET helpers
 * inherited from RestClientService, with the model type first and the transfer-object type second.
 * One call returns every image of an article as a list, the other returns a single preview image.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Image;
using Image = CYLATRO.WMS.MobileApp.Model.Image.Image;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// API provider for image services
    /// </summary>
    public class ImageService : RestClientService, IImageService
    {
        /// <inheritdoc />
        public ImageService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc/>
        public Task<List<Image>> GetAllImagesByArtikel(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
        {
            string url = $"images/artikel/{artikelId}";
            // Limits are appended only when at least one is positive, and then both are sent, e.g.
            // maxWidth 200 and maxHeight 0 gives images/artikel/7?maxWidth=200&maxHeight=0.
            if (maxWidth > 0 || maxHeight > 0)
                url += $"?maxWidth={maxWidth}&maxHeight={maxHeight}";

            return GetList<Image, MobileImageDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<Image> GetVorschauImageByArtikel(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight)
        {
            string url = $"images/vorschau/artikel/{artikelId}?size={(int)size}";
            // Starts with an ampersand because the size parameter has already opened the query
            // string.
            if (maxWidth > 0 || maxHeight > 0)
                url += $"&maxWidth={maxWidth}&maxHeight={maxHeight}";

            return GetObject<Image, MobileImageDto>(cancellationToken, url);
        }
    }
}
