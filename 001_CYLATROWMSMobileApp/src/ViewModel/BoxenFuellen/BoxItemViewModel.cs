/*
 * Represents one article row inside a box group. It combines the item's name, unit, batch and
 * best-before date into a title, shows barcode and number as detail, formats the cart and box
 * quantities, and shows a preview image. The done state is computed first because both the detail
 * text and the image depend on it. The row listens to the model's PropertyChanged to pick up an
 * image that arrives later, and detaches that handler when disposed.
 */
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxItemViewModel : BaseViewModel
    {
        public BoxenFuellenItem BoxenFuellenItem { get; }
        
        private readonly IImageProvider imageProvider;
        private readonly IMengeFormatter mengeFormatter;

        public string Text { get; private set; }

        public string DetailText { get; private set; }

        public string MengePickwagen { get; private set; }

        public string MengeBox { get; private set; }

        public bool IsDone { get; private set; }

        private Image bild;
        public Image Bild
        {
            get => bild;
            set
            {
                // Null is ignored, so an image once shown cannot be cleared through this setter; a
                // model raising a Bild change with a null image leaves the old image in place.
                if (value == null) return;
                Set(ref bild, value);
            }
        }

        public BoxItemViewModel(IBaseViewModelParams parameters, [NotNull] BoxenFuellenItem boxenFuellenItem, [NotNull] IImageProvider imageProvider, [NotNull] IMengeFormatter mengeFormatter) : base(parameters)
        {
            this.imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            BoxenFuellenItem = boxenFuellenItem ?? throw new ArgumentNullException(nameof(boxenFuellenItem));
            // The model's event keeps a reference to this row until Dispose removes the handler.
            BoxenFuellenItem.PropertyChanged += BoxenFuellenItem_PropertyChanged;
            // UpdateDone must run before UpdateDetailText and UpdateBild, which both read IsDone;
            // reordering would base both on the default false.
            UpdateDone();
            UpdateMengen();
            UpdateText();
            UpdateDetailText();
            UpdateBild();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching here lets the model item drop its reference to this row.
                BoxenFuellenItem.PropertyChanged -= BoxenFuellenItem_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        private void UpdateText()
        {
            BoxenFuellenItem item = BoxenFuellenItem;
            // For Name "Schraube", Einheit "Stk" and a batch article with Charge "A7", the text
            // becomes "Schraube (Stk) A7"; MHD articles also get the short best-before date
            // appended.
            string text = item.Name;
            if (!string.IsNullOrWhiteSpace(BoxenFuellenItem.Einheit))
            {
                text += $" ({BoxenFuellenItem.Einheit})";
            }
            if (item.IsChargeArtikel)
            {
                text += $" {BoxenFuellenItem.Charge}";
            }
            if (item.IsMhdArtikel)
            {
                string datum = DateTimeFormatter.ToShortDate(BoxenFuellenItem.Mhd);
                text += $" {datum}";
            }
            Text = text;
        }

        private void UpdateDetailText()
        {
            // Finished rows show no detail line at all.
            if (IsDone)
            {
                DetailText = null;
                return;
            }
            
            BoxenFuellenItem item = BoxenFuellenItem;
            // A blank barcode shows only the number; otherwise barcode 4001 and number 17 give
            // "4001 17".
            DetailText = string.IsNullOrWhiteSpace(item.Barcode) ? item.Nummer : $"{item.Barcode} {item.Nummer}";
        }

        private void UpdateBild()
        {
            // Done rows skip the image entirely, so no preview load is requested for them.
            if (!IsDone)
            {
                Bild = BoxenFuellenItem.Bild;
                if (Bild == null)
                {
                    // This call only starts loading. The image is shown later through the Bild
                    // change handler below, if the model raises that change.
                    imageProvider.LoadVorschauBild(BoxenFuellenItem, ImageSize.Preview);
                }
            }
        }

        private void UpdateMengen()
        {
            MengePickwagen = mengeFormatter.FormatMenge(BoxenFuellenItem.MengePickwagen);
            MengeBox = mengeFormatter.FormatMenge(BoxenFuellenItem.MengeBox);
        }

        private void UpdateDone()
        {
            IsDone = BoxenFuellenItem.MengePickwagen <= 0;
        }

        private void BoxenFuellenItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Bild is forwarded; other model changes do not refresh the texts or quantities.
            if (e.PropertyName.Equals("Bild"))
            {
                Bild = BoxenFuellenItem.Bild;
            }
        }
    }
}
