/*
 * List request of Image entries for the Artikel set on it.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IImageServiceRequest : IServiceListRequest<Image>
    {
        Artikel Artikel { get; set; }
    }
}
