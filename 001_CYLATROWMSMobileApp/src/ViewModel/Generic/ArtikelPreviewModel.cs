using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    ///     ViewModel for the artikel preview list
    /// </summary>
    public class ArtikelPreviewModel<TArtikel> : PreviewModel<TArtikel> where TArtikel : Artikel
    {
        /// <summary>
        ///     Default Constructor
        /// </summary>
        /// <param name="parameters">the <see cref="IBaseViewModelParams" /></param>
        /// <param name="imageProvider">The <see cref="IImageProvider" /></param>
        /// <param name="artikel">The artikel that is the base for the represented information</param>
        public ArtikelPreviewModel(
            IBaseViewModelParams parameters,
            IImageProvider imageProvider,
            TArtikel artikel)
            : base(parameters, artikel)
        {
            ImageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            UpdateImage();
        }

        /// <summary>
        ///     Gets the <see cref="IImageProvider" />
        /// </summary>
        public IImageProvider ImageProvider { get; }

        /// <inheritdoc />
        protected override void OnModelChanged()
        {
            base.OnModelChanged();
            // The base call refreshes title and details first; the image is reloaded afterwards
            // for the new model.
            UpdateImage();
        }

        /// <inheritdoc />
        protected override string GetDetails()
        {
            // Whitespace-only barcodes are treated as missing, giving just the number instead of a
            // leading blank.
            if (!string.IsNullOrWhiteSpace(DefinedModel.Barcode))
            {
                return $"{DefinedModel.Barcode} {DefinedModel.Nummer}";
            }

            return DefinedModel.Nummer;
        }

        /// <inheritdoc />
        protected override string GetTitle()
            => DefinedModel.Name;

        /// <summary>
        /// Called again on every model change so the preview image follows the currently shown
        /// article.
        /// </summary>
        private void UpdateImage()
            => ImageProvider?.LoadVorschauBild(DefinedModel, ImageSize.Preview);
    }
}
