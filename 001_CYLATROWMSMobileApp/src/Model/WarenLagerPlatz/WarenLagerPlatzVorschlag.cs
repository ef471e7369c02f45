namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place suggested for stocking an article: how much of it is there already and
    /// whether it is the article's default place.
    /// </summary>
    public class WarenLagerPlatzVorschlag : WarenLagerPlatz
    {
        #region Properties

        public double AnzahlGesammt { get; set; }

        public bool IsPlatzWoArtikelLag { get; set; }

        public bool IsVorgabe { get; set; }

        #endregion Properties
    }
}
