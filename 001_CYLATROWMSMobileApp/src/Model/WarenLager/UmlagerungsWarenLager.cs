namespace CYLATRO.WMS.MobileApp.Model.WarenLager
{
    /// <summary>
    /// A warehouse a place can be moved to. A goods-receipt entry of a WMS warehouse also names
    /// its receiving place through WarenLagerPlatzKey.
    /// </summary>
    public class UmlagerungsWarenLager : ObservableObject
    {
        #region Properties

        public int WarenLagerKey { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string Name { get; set; }

        public string Kuerzel { get; set; }

        public bool IsWmsLager { get; set; }

        public bool IsWmsLagerWareneingang { get; set; }

        #endregion Properties
    }
}
