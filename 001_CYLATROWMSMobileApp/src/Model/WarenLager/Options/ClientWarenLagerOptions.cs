/*
 * Adds per-user switches for the hand-held processes to the basic flags: which bookings need a
 * comment, how picking and box filling are confirmed, scanning several articles, picking a place
 * by touch, and over-delivery. Every flag is false until set.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLager.Options
{
    /// <summary>
    /// Warehouse options of the logged-in user, with the settings for the hand-held processes.
    /// </summary>
    public class ClientWarenLagerOptions : BasicWarenLagerOptions
    {
        #region Properties

        public bool IstKommentarPflichtMinusbuchung { get; set; }

        public bool IstKommentarPflichtPlusbuchung { get; set; }

        public bool IstKommentarPflichtUmlagerung { get; set; }

        public bool IstKommentarPflichtInventur { get; set; }

        public bool IstKommentarPflichtArtikelZustandAendern { get; set; }

        /// <summary>
        /// Picking flags: confirm the quantity, pick without a scan, swap boxes directly, and
        /// confirm box filling.
        /// </summary>
        public bool IstPickenMobileMengeBestaetigen { get; set; }

        public bool IstPickenMobileOhneScan { get; set; }

        public bool IstPickenMobileBoxenDirektTauschen { get; set; }

        public bool IstPickenMobileBoxenFuellenBestaetigen { get; set; }

        public bool IstScanInMehrereArtikel { get; set; }

        public bool IstSelectPlatzByTouch { get; set; }

        public bool IstUeberlieferungAllowed { get; set; }

        public bool IstUeberlieferungNachfragen { get; set; }

        public bool IstWeEkEingabe { get; set; }

        #endregion Properties
    }
}
