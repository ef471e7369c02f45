/*
 * Page model that shows one Artikel's picture and opens a larger view when it is tapped. Assigning
 * Artikel asks the image provider to load that article's preview in the size held by ImageSize,
 * which the constructor sets to Full. ImageDetailCommand runs ImageDetail, which passes either the
 * whole article or only its Bild to the application controller, depending on
 * ShowArtikelImageAsDetail. Both of these are plain properties, so a caller sets them before
 * assigning Artikel or running the command.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class ArtikelImageViewModel : PageViewModel
    {
        #region Fields

        private readonly IImageProvider imageProvider;
        private readonly IApplicationController applicationController;

        private Artikel artikel;

        #endregion

        #region Constructors

        public ArtikelImageViewModel(IPageViewModelParams parameters, IImageProvider imageProvider, IApplicationController applicationController)
            : base(parameters)
        {
            this.imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));

            Title = LocalizationProvider.Localize("ArtikelImage_Title");

            ImageSize = ImageSize.Full;

            ImageDetailCommand = CreateCommand(ImageDetail);
        }

        #endregion

        #region Properties
        

        public ImageSize ImageSize { get; set; }

        public bool ShowArtikelImageAsDetail { get; set; }

        /// <summary>
        /// Artikel-Bilder werden erst im Ladevorgang geladen. Es kann sein, dass hier nicht das letzte bild geladen ist. 
        /// Man muss im Service die neubladung vormerken.
        /// </summary>
        public Artikel Artikel 
        {
            get
            {
                return artikel;
            }

            set
            {
                // Set reports true only for a different value, so reassigning the same article or
                // clearing it to null starts no load. ImageSize is read here, so changing it later
                // does not reload the current image.
                if (Set(ref artikel, value) && value != null)
                {
                    imageProvider.LoadVorschauBild(Artikel, ImageSize);
                }
            }
        }
        
        public RelayCommand ImageDetailCommand { get; }

        #endregion

        #region Methods

        private void ImageDetail()
        {
            if (Artikel == null)
                return;
            
            // Detail mode hands over the article itself; the other branch needs a Bild and does
            // nothing when the article has none.
            if (ShowArtikelImageAsDetail)
            {
                applicationController.ShowArtikelImage(Artikel);
            }
            else
            {
                if(Artikel.Bild == null)
                    return;

                applicationController.ShowImageInformationen(Artikel.Bild);
            }
        } 
        
        #endregion
    }
}
