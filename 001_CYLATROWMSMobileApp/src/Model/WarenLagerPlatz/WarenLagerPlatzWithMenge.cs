namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place with the total quantity stored on it.
    /// </summary>
    public class WarenLagerPlatzWithMenge : WarenLagerPlatz
    {
        #region Properties

        public double MengeGesamt { get; set; }

        #endregion Properties
    }
}
