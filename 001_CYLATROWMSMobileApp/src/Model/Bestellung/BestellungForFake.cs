/*
 * Adds order lines to an order and totals their quantities.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung
{
    public class BestellungForFake : Bestellung
    {
        #region Properties

        private List<BestellPosition> positionen;

        public List<BestellPosition> Positionen
        {
            // The list is created empty on first read, so after a null is set the next read gives
            // a fresh empty list rather than null.
            get => positionen ?? (positionen = new List<BestellPosition>());
            set => positionen = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sums all line quantities and gives 0 when there are no lines; lines of 2 and 3.5 give
        /// 5.5.
        /// </summary>
        public double GetMenge()
        {
            return Positionen.Sum(p => p.Menge);
        }

        #endregion Methods
    }
}
