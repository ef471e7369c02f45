/*
 * Wraps an order line that has not been fully delivered, for list display. It asks the image
 * provider to load a preview image for the article and builds an open-quantity text and a barcode
 * and number detail line.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class OffenePositionViewModel : BaseViewModel
    {
        private readonly IImageProvider imageProvider;
        public OffenePositionViewModel(IBaseViewModelParams parameters, ArtikelFromBestellung artikel, IImageProvider imageProvider) : base(parameters)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
            Model = artikel;

            this.imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            // The preview request is started during construction, so loading begins as soon as a
            // list creates the item.
            this.imageProvider.LoadVorschauBild(Artikel, ImageSize.Preview);

            // The open quantity is ordered minus delivered. For example, Menge 10 with
            // MengeGeliefert 4 shows 6 of 10 open.
            var offen = Artikel.Menge - Artikel.MengeGeliefert;
            OffenText = LocalizationProvider.Localize("Wareneingang_SelectArtikel_OffenePosition_OffenText", offen, Artikel.Menge, Artikel.Name);
            DetailText = $"{Artikel.Barcode} {Artikel.Nummer}";
        }

        public ArtikelFromBestellung Artikel { get; }

        public string OffenText { get; }
        public string DetailText { get; }

    }
}
