/*
 * Adds an order key, a return position and a storage place to an article-on-place item.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufWarenLagerPlatzItemForFake : ArtikelAufWarenLagerPlatzItem
    {
        #region Properties

        public int BestellungKey { get; set; }

        #region Properties for Retoure

        public int RetourePos { get; set; }

        #endregion

        public WarenLagerPlatz.WarenLagerPlatz WarenLagerPlatz { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the inherited values, then the place and the order key when other is of this
        /// type. RetourePos is not copied and keeps its own value.
        /// </summary>
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelAufWarenLagerPlatzItemForFake otherItem)
            {
                WarenLagerPlatz = otherItem.WarenLagerPlatz;
                BestellungKey = otherItem.BestellungKey;
            }
        }

        #endregion Methods

    }
}
