namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Moving the whole content of a place to another warehouse, directly or through a
    /// drop-shipment warehouse.
    /// </summary>
    public class LagerWarenBuchung
    {
        #region Properties

        public string Kommentar { get; set; }

        public LagerWarenBuchungMode Mode { get; set; }

        #endregion Properties
    }
}
