namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Result of moving a whole place: the target place and the quantity moved.
    /// </summary>
    public class PlatzWarenBuchungSuccessfull
    {
        #region Properties

        public int WarenLagerPlatzKey { get; set; }

        public double Menge { get; set; }

        #endregion Properties
    }
}
