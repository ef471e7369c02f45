/*
 * Loads an Artikel's preview picture at a given ImageSize, and can clear its cache.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface IImageProvider
    {
        void LoadVorschauBild(Artikel artikel, ImageSize size);

        void ClearCache();
    }
}
