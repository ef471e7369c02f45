namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Moving the whole content of a place to another place.
    /// </summary>
    public class PlatzWarenBuchung
    {
        #region Properties

        public string Kommentar { get; set; }

        #endregion Properties
    }
}
