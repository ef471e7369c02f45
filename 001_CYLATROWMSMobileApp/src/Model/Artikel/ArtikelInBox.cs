/*
 * Adds a current quantity and a total quantity to an article.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelInBox : Artikel
    {
        #region Properties

        public double MengeAktuell { get; set; }
        public double MengeInsgesammt { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the base values, then both quantities, but only when other is also an
        /// ArtikelInBox.
        /// </summary>
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelInBox ArtikelInBoxOther)
            {
                MengeAktuell = ArtikelInBoxOther.MengeAktuell;
                MengeInsgesammt = ArtikelInBoxOther.MengeInsgesammt;
            }
        }

        #endregion Methods
    }
}
