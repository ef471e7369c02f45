/*
 * Links a single article to a factor and its own barcode. Its properties are plain and send no
 * notifications.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class GebindeForFake : ObservableObject
    {
        #region Properties

        public Artikel EinzelArtikel { get; set; }

        public double Faktor { get; set; }

        public string Barcode { get; set; }

        #endregion Properties
    }
}
