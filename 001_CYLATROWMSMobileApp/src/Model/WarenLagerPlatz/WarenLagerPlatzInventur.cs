namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place of a stocktake with counted and expected amount and whether it is counted.
    /// </summary>
    public class WarenLagerPlatzInventur : WarenLagerPlatz
    {
        #region Properties

        public double IstMenge { get; set; }

        public double SollMenge { get; set; }

        public bool InvGezaehlt { get; set; }

        #endregion Properties
    }
}
