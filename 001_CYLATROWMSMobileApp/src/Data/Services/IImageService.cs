/*
 * Loads article images asynchronously, either all of them or one preview of a given ImageSize,
 * with each call taking maxWidth and maxHeight.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IImageService
    {
        Task<List<Image>> GetAllImagesByArtikel(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight);
        Task<Image> GetVorschauImageByArtikel(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight);
    }
}
