/*
 * Size passed to IImageProvider.LoadVorschauBild: Preview 0, Full 1.
 */
namespace CYLATRO.WMS.MobileApp.Model.Image
{
    public enum ImageSize
    {
        Preview = 0,
        Full = 1
    }
}
