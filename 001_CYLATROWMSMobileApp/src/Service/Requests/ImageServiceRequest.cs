/*
 * Lists the images of one Artikel, asking IImageService for images no larger than the screen in
 * physical pixels; changing Artikel resets the request so the next Refresh loads that article's
 * images.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class ImageServiceRequest : ServiceListRequest<Image>, IImageServiceRequest
    {
        private readonly IApplicationInfo applicationInfo;

        private Artikel artikel;

        public ImageServiceRequest(IServiceProvider serviceProvider, IApplicationInfo applicationInfo)
            : base(serviceProvider)
        {
            this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }

        public Artikel Artikel
        {
            get => artikel;
            set
            {
                // Only a changed article triggers Reset, which cancels any running fetch and
                // clears the old images.
                if (Set(ref artikel, value))
                {
                    ParameterChanged();
                }
            }
        }

        protected override Task<List<Image>> FetchList(int offset, int limit)
        {
            var windowSize = applicationInfo.WindowSize;
            // Window size times screen density, truncated by the cast: a width of 393 at density
            // 2.75 gives 1080.75, sent as 1080.
            var maxWidth = (int)(windowSize.Width * applicationInfo.ScreenDensity);
            var maxHeight = (int)(windowSize.Height * applicationInfo.ScreenDensity);
            // Artikel must be set before Refresh, since Artikel.Key is read here.
            return ServiceProvider.GetInstanceOrNull<IImageService>()?.GetAllImagesByArtikel(CancellationTokenSource.Token, Artikel.Key, maxWidth, maxHeight);
        }
    }
}
