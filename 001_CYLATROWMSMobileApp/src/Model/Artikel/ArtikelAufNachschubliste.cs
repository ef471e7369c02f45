/*
 * Extends the article-on-place record with a replenishment quantity, the quantity already on the
 * storage place, and that place's name and key.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufNachschubliste : ArtikelAufPlatzMitMhdChargen
    {
        #region Properties

        public double MengeAufLagerplatz { get; set; }

        public double Menge { get; set; }
        public string WarenlagerPlatzName { get; set; }
        public int WarenLagerPlatzKey { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the inherited values, then the four replenishment values only when other is of
        /// this type. From any other article type those four keep their current values.
        /// </summary>
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelAufNachschubliste otherArtikelAufNachschubliste)
            {
                MengeAufLagerplatz = otherArtikelAufNachschubliste.MengeAufLagerplatz;
                Menge = otherArtikelAufNachschubliste.Menge;
                WarenlagerPlatzName = otherArtikelAufNachschubliste.WarenlagerPlatzName;
                WarenLagerPlatzKey = otherArtikelAufNachschubliste.WarenLagerPlatzKey;
            }
        }

        #endregion Methods
    }
}
