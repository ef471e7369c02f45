namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place holding a given article, with that article's current quantity there.
    /// </summary>
    public class WarenLagerPlatzArtikel : WarenLagerPlatz
    {
        #region Properties

        public double MengeAktuell { get; set; }

        #endregion Properties
    }
}
