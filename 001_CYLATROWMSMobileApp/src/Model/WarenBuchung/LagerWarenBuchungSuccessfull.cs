namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Result of moving a place to another warehouse.
    /// </summary>
    public class LagerWarenBuchungSuccessfull
    {
        #region Properties

        public int WarenLagerKey { get; set; }

        #endregion Properties
    }
}
