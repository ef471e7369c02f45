/*
 * Loads preview images for articles from the image service and keeps them in a cache per article
 * and size, guarded by a single lock. A request first checks the cache. On a miss it asks the
 * service for an image sized to the window in device pixels, stores the result and hands it to the
 * article through the main thread dispatcher. A not-found result is cached as null, and any window
 * size change empties the cache because the requested pixel size depends on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;
using Image = CYLATRO.WMS.MobileApp.Model.Image.Image;

namespace CYLATRO.WMS.MobileApp.Service
{
    public class ImageProvider : IImageProvider
    {
        #region Singleton Properties

        /// <summary>
        /// Guards every cache access, but the awaited service call runs outside it, so two calls
        /// for one key may both fetch and the later write stays cached.
        /// </summary>
        private readonly object lockObject;
        private readonly IServiceProvider serviceProvider;
        private readonly IApplicationInfo applicationInfo;

        #endregion

        #region Lazy Properties

        /// <summary>
        /// Keyed by article key and size; a null value records that the service reported no image.
        /// </summary>
        private readonly Dictionary<string, Image> artikelVorschauImageCache;

        #endregion

        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="ImageProvider"/>.
        /// </summary>
        /// <param name="applicationInfo">Eine <see cref="IApplicationInfo"/> Instanz.</param>
        /// <param name="serviceProvider">Eine <see cref="IServiceProvider"/> Instanz.</param>
        public ImageProvider(IServiceProvider serviceProvider, IApplicationInfo applicationInfo)
        {
            this.lockObject = new object();
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            this.artikelVorschauImageCache = new Dictionary<string, Image>();
            this.applicationInfo.WindowSizeChanged += this.OnWindowSizeChanged;
        }

        #endregion

        #region Properties

        public int LoadVorschauBildCounter { get; set; }

        #endregion

        #region Public Methods

        public async void LoadVorschauBild(Artikel artikel, ImageSize size)
        {
            this.LoadVorschauBildCounter++;

            if (artikel == null) throw new ArgumentNullException(nameof(artikel));
            if (artikel.Key == 0) return;
            if ((artikel.Bild != null) && (artikel.Bild.Key >= 0)) return;

            // For example, article key 42 gives "42." followed by the size's string form, so each
            // size of one article is cached separately.
            string cacheKey = $"{artikel.Key}.{size}";

            lock (this.lockObject)
            {
                if (this.artikelVorschauImageCache.ContainsKey(cacheKey))
                {
                    this.SetBildToArtikel(artikel, this.artikelVorschauImageCache[cacheKey]);
                    return;
                }
            }

            var winSize = applicationInfo.WindowSize;
            var dpi = applicationInfo.ScreenDensity;
            // The window size is scaled by screen density and truncated, so a width of 360 at
            // density 3 gives 1080 pixels.
            var x = (int)(winSize.Width * dpi);
            var y = (int)(winSize.Height * dpi);

            // Exceptions other than not-found are swallowed without caching anything, so the next
            // call for the key tries the service again.
            try
            {
                // If no image service is registered, the awaited task is null and the await
                // throws; a null image is neither cached nor assigned.
                Image artikelBild = await this.serviceProvider.GetInstanceOrNull<IImageService>()?.GetVorschauImageByArtikel(CancellationToken.None, artikel.Key, size, x, y);
                if (artikelBild != null)
                {
                    lock (this.lockObject)
                    {
                        this.SetBildToArtikel(artikel, artikelBild);
                        this.artikelVorschauImageCache[cacheKey] = artikelBild;
                        return;
                    }
                }
            }
            catch (Data.Exceptions.NotFoundException)
            {
                lock (this.lockObject)
                {
                    // Caching null makes later calls for this key assign no image without asking
                    // the service again.
                    this.SetBildToArtikel(artikel, null);
                    this.artikelVorschauImageCache[cacheKey] = null;
                    return;
                }
            }
            catch (Exception)
            {
            }
        }

        public void ClearCache()
        {
            lock (this.lockObject)
            {
                this.artikelVorschauImageCache.Clear();
            }
        }

        #endregion

        #region Private Methods

        private void SetBildToArtikel(Artikel artikel, Image bild)
        {
            // If no dispatcher is returned, the article is left unchanged.
            var mainThreadDispatcher = this.serviceProvider.GetInstance<ViewModel.Base.IMainThreadDispatcher>();
            mainThreadDispatcher?.Invoke(() =>
            {
                artikel.Bild = bild;
            });
        }

        #endregion

        private void OnWindowSizeChanged(Size size)
        {
            // Cached images match the old window dimensions, so all of them are dropped.
            ClearCache();
        }
    }
}
