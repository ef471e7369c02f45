using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung
{
    /// <summary>
    /// Supplier order with its articles; the list is created on first read, so it is never null
    /// when read.
    /// </summary>
    public class LieferantenBestellungForFake : LieferantenBestellung
    {
        #region Properties

        private List<ArtikelFromBestellung> artikel;

        public List<ArtikelFromBestellung> Artikel
        {
            get => artikel ?? (artikel = new List<ArtikelFromBestellung>());
            set => artikel = value;
        }

        /// <summary>
        /// Set when the order is completed; it is then no longer offered as open.
        /// </summary>
        public bool IsAbgeschlossen { get; set; }

        #endregion Properties
    }
}
