/*
 * Adds an article condition and return details to an article-on-place record with batch children,
 * and formats those return details as one text.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelWithZustandAufWarenLagerPlatzItem : ArtikelAufPlatzMitMhdChargen
    {
        #region Properties

        public Zustand.Zustand ArtikelZustand { get; set; }

        #region Properties for Retoure

        public int RetourePosition { get; set; }
        public string RetoureNummer { get; set; }
        public string GrundKommentar { get; set; }
        public string ZustandKommentar { get; set; }
        /// <summary>
        /// Empty when RetourePosition is 0 or below. Otherwise it gives the number and the reason
        /// on one line and the condition comment on the next, so number R1, reason A and comment B
        /// give "R1 A\nB". It is rebuilt on each read.
        /// </summary>
        public string RetoureDetail
        {
            get
            {
                if (RetourePosition <= 0)
                    return string.Empty;

                return $"{RetoureNummer} {GrundKommentar}\n{ZustandKommentar}";
            }
        }

        #endregion

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the base values, then the condition and the four return fields when other is of
        /// this type.
        /// </summary>
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelWithZustandAufWarenLagerPlatzItem otherItem)
            {
                ArtikelZustand = otherItem.ArtikelZustand;
                RetourePosition = otherItem.RetourePosition;
                RetoureNummer = otherItem.RetoureNummer;
                GrundKommentar = otherItem.GrundKommentar;
                ZustandKommentar = otherItem.ZustandKommentar;
            }
        }

        #endregion Methods
    }
}
