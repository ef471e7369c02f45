namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// One line of a multi-article booking that was booked; ListIndex is its position in the input
    /// list.
    /// </summary>
    public class EinlagerungSuccesfull
    {
        #region Properties

        public int ListIndex { get; set; }

        public int ArtikelKey { get; set; }

        public string ArtikelNummer { get; set; }

        public double Menge { get; set; }

        #endregion Properties
    }
}
