using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Counted article of a stocktake. An entry the server could not resolve carries the
    /// candidates in AmbiguousArtikel, and each candidate points back to it through Parent.
    /// </summary>
    public class InventurWarenBuchungArtikel : WarenBuchungArtikel<Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        /// <summary>
        /// Takes the article and a copy of the quantity, batch and best-before date of the entered
        /// booking article.
        /// </summary>
        public InventurWarenBuchungArtikel(WarenBuchungArtikel<Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
            : base(buchungArtikel.Artikel)
        {
            ArtikelInfo.AssignValuesFromObject(buchungArtikel.ArtikelInfo);
        }

        /// <summary>
        /// Takes an article counted on the place, with its counted quantity, batch and best-before
        /// date.
        /// </summary>
        public InventurWarenBuchungArtikel(ArtikelInventur artikel)
            : base(artikel)
        {
            ArtikelInfo.Menge = artikel.MengeAktuell;
            ArtikelInfo.Charge = artikel.ChargeNummer;
            ArtikelInfo.Mhd = artikel.Mhd;
        }

        #region Properties

        public List<InventurWarenBuchungArtikel> AmbiguousArtikel { get; set; }

        public InventurWarenBuchungArtikel Parent { get; set; }

        #endregion Properties
    }
}
