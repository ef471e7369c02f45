/*
 * List row model for one required Image. The image also becomes the base Model, and tapping runs
 * ImageDetailCommand, which asks the application controller to show information for that image.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class ImageViewModel : BaseViewModel
    {
        #region Fields

        private readonly IApplicationController applicationController;

        #endregion

        #region Constructors

        public ImageViewModel(IPageViewModelParams parameters, IApplicationController applicationController, Image image)
            : base(parameters)
        {
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            Image = image ?? throw new ArgumentNullException(nameof(image));

            Model = image;

            ImageDetailCommand = CreateCommand(ShowImage);
        }

        #endregion

        #region Properties
        
        public Image Image { get; }

        /// <summary>
        /// Unlike Image, this property has a public setter, so replacing the command after
        /// construction detaches it from ShowImage.
        /// </summary>
        public RelayCommand ImageDetailCommand { get; set; }

        #endregion

        #region Methods

        private void ShowImage()
        {
            applicationController.ShowImageInformationen(Image);
        }

        #endregion
    }
}
