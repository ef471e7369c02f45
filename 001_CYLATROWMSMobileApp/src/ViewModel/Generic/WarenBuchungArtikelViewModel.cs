/*
 * An abstract row view model that turns one booked article into display texts and a preview image.
 * The main line shows quantity, name and optional batch and best-before suffixes, and the detail
 * line shows barcode and number. An error text is also kept. Replacing the booked article rebuilds
 * everything. A change in its article info rebuilds only the main line, and a change in the booked
 * article itself refreshes only the error text. Dispose removes the two subscriptions made in the
 * constructor.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> : BaseViewModel
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private readonly IImageProvider imageProvider;
        private string text;
        private string errorText;
        private WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel;
        private string detailText;

        protected WarenBuchungArtikelViewModel(IBaseViewModelParams parameters,
                                               WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel,
                                               IImageProvider imageProvider,
                                               IMengeFormatter mengeFormatter) : base(parameters)
        {
            // The image provider and formatter are assigned before BuchungArtikel because its
            // setter immediately calls UpdateText and UpdateBild, which use them.
            this.imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            MengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            BuchungArtikel = buchungArtikel ?? throw new ArgumentNullException(nameof(buchungArtikel));

            BuchungArtikel.PropertyChanged += BuchungArtikel_PropertyChanged;
            BuchungArtikel.ArtikelInfo.PropertyChanged += ArtikelInfo_PropertyChanged;
        }

        public WarenBuchungArtikel<TArtikel, TArtikelInfo> BuchungArtikel
        {
            get => buchungArtikel;
            set
            {
                // Texts and image are rebuilt only when Set reports that the value changed.
                if (Set(ref buchungArtikel, value))
                {
                    UpdateText();
                    UpdateDetailText();
                    UpdateErrorText();

                    UpdateBild();
                }
            }
        }

        public string Text
        {
            get => text;
            protected set => Set(ref text, value);
        }

        public string DetailText
        {
            get => detailText;
            protected set => Set(ref detailText, value);
        }

        public string ErrorText
        {
            get => errorText;
            private set => Set(ref errorText, value);
        }

        protected IMengeFormatter MengeFormatter { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BuchungArtikel.ArtikelInfo.PropertyChanged -= ArtikelInfo_PropertyChanged;
                BuchungArtikel.PropertyChanged -= BuchungArtikel_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        protected virtual void UpdateText()
        {
            var name = GetName();

            var strMenge = GetMengenAngabe();
            // Example: a quantity formatted as "3" and the name "Schraube" give "3 x Schraube"
            // before any suffixes.
            var tmpText = $"{strMenge} x {name}";
            tmpText = AddChargeMhdSuffix(tmpText);

            Text = tmpText;
        }

        protected virtual string GetMengenAngabe()
        {
            return MengeFormatter.FormatMenge(BuchungArtikel.ArtikelInfo.Menge);
        }

        protected virtual string GetName()
        {
            // Falls back to the article number only when the name is null; an empty name is kept.
            return BuchungArtikel.Artikel.Name ?? BuchungArtikel.Artikel.Nummer;
        }

        [SuppressMessage("ReSharper", "SwitchStatementMissingSomeCases")]
        protected virtual string AddChargeMhdSuffix(string text)
        {
            var tmpText = text;

            // Suffixes are appended batch first, then date: with both flags and batch "A1", "3 x
            // Schraube" becomes "3 x Schraube A1" followed by a space and the short date.
            if (BuchungArtikel.Artikel.IsChargeArtikel)
            {
                tmpText += $" {BuchungArtikel.ArtikelInfo.Charge}";
            }
            if (BuchungArtikel.Artikel.IsMhdArtikel)
            {
                var mhdString = DateTimeFormatter.ToShortDate(BuchungArtikel.ArtikelInfo.Mhd);
                tmpText += $" {mhdString}";
            }

            return tmpText;
        }

        protected virtual void UpdateDetailText()
        {
            // When the name is null or equals the number, the main line already shows the number,
            // so only the barcode is shown; otherwise barcode and number are joined by a space.
            if (BuchungArtikel.Artikel.Name == null ||
                BuchungArtikel.Artikel.Name.Equals(BuchungArtikel.Artikel.Nummer))
            {
                DetailText = BuchungArtikel.Artikel.Barcode;
                return;
            }

            DetailText = $"{BuchungArtikel.Artikel.Barcode} {BuchungArtikel.Artikel.Nummer}";
        }

        private void UpdateErrorText()
        {
            ErrorText = BuchungArtikel.ErrorText;
        }

        private void UpdateBild()
        {
            // Requests the preview-size image for the article.
            imageProvider.LoadVorschauBild(BuchungArtikel.Artikel, ImageSize.Preview);
        }

        private void ArtikelInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any info change rebuilds only the main line; the detail line depends on the article
            // alone.
            UpdateText();
        }

        private void BuchungArtikel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the booked article refreshes only the error text.
            UpdateErrorText();
        }
    }
}
