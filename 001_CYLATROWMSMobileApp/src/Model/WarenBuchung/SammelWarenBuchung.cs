using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Booking of several article lines at once, e.g. moving them from one place to another.
    /// </summary>
    public class SammelWarenBuchung
    {
        #region Properties

        public List<WarenBuchungArtikelInfoWithArtikelKey> Artikel { get; set; }

        public string Kommentar { get; set; }

        #endregion Properties
    }
}
