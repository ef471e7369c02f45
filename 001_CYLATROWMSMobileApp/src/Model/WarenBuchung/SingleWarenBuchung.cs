namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Booking of one article line on one place, with the user's comment.
    /// </summary>
    public class SingleWarenBuchung
    {
        #region Properties

        public WarenBuchungArtikelInfoWithArtikelKey ArtikelInfo { get; set; }

        public string Kommentar { get; set; }

        #endregion Properties
    }
}
