using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Goods receipt of several article lines, booked against a supplier order or, without order
    /// key, a supplier.
    /// </summary>
    public class Einlagerung
    {
        #region Properties

        public List<WarenBuchungArtikelInfoEinlagerung> Artikel { get; set; }

        public int LieferantKey { get; set; }

        public int LieferantenBestellungKey { get; set; }

        public string Lieferschein { get; set; }

        public DateTime Lieferdatum { get; set; }

        public string Kommentar { get; set; }

        #endregion Properties
    }
}
