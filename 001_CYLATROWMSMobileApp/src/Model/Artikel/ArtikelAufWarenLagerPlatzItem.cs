/*
 * Adds a current quantity, a quantity on pick lists, a date and a batch number to an article, and
 * makes the date and batch number part of equality.
 */
using System;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufWarenLagerPlatzItem : Artikel
    {
        #region Properties

        public double MengeAktuell { get; set; }
        public double MengeAufPickliste { get; set; }
        public DateTime Mhd { get; set; }
        public string ChargeNummer { get; set; }

        #endregion

        #region Methods

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);
            if (other is ArtikelAufWarenLagerPlatzItem otherArtikelPlatzItem)
            {
                MengeAktuell = otherArtikelPlatzItem.MengeAktuell;
                MengeAufPickliste = otherArtikelPlatzItem.MengeAufPickliste;
                Mhd = otherArtikelPlatzItem.Mhd;
                ChargeNummer = otherArtikelPlatzItem.ChargeNummer;
            }
        }

        /// <summary>
        /// Equal only when the base comparison holds and both ChargeNummer and Mhd match, so one
        /// article in two batches gives two distinct items.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            if (!(obj is ArtikelAufWarenLagerPlatzItem otherChargeItem))
                return false;

            if (ChargeNummer != otherChargeItem.ChargeNummer)
                return false;

            return Mhd.Equals(otherChargeItem.Mhd);
        }

        public override int GetHashCode()
        {
            // Adds up the hashes of the values that Equals checks, so equal items get equal sums.
            // A null ChargeNummer adds 0.
            return base.GetHashCode() + Mhd.GetHashCode() + (ChargeNummer?.GetHashCode() ?? 0);
        }

        #endregion
    }
}
