using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    /// <summary>
    /// View model definitions for artikel image view
    /// </summary>
    public class ImageViewModel : PageViewModel
    {
        /// <summary>
        /// Creates an instance of <see cref="ImageViewModel"/>
        /// </summary>
        public ImageViewModel(IPageViewModelParams parameters) : base(parameters)
        {
            Title = LocalizationProvider.Localize("Info_Image_Title");
        }

        #region properties

        /// <summary>
        /// Gets or sets the location of the image
        /// </summary>
        public Image Image
        {
            get => image;
            // Bound by the view; Set raises the change notification only for a different reference
            // or value.
            set => Set(ref image, value);
        }

        #endregion
        #region private fields

        private Image image;

        #endregion
    }
}
