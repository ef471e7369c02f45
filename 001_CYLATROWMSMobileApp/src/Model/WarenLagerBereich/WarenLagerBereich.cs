namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich
{
    /// <summary>
    /// A zone of the warehouse, shown by its short name.
    /// </summary>
    public class WarenLagerBereich : KeyObject
    {
        #region Properties

        public string Kuerzel { get; set; }

        #endregion Properties
    }
}
