namespace CYLATRO.WMS.MobileApp.Model.Vorgabe
{
    /// <summary>
    /// Identifies an article's default place in a warehouse; equal when warehouse and article are.
    /// </summary>
    public class VorgabePlatzKey
    {
        #region Properties

        public int WarenlagerKey { get; set; }

        public int ArtikelKey { get; set; }

        #endregion Properties

        public override bool Equals(object obj)
        {
            return obj is VorgabePlatzKey other && WarenlagerKey == other.WarenlagerKey && ArtikelKey == other.ArtikelKey;
        }

        public override int GetHashCode()
        {
            return WarenlagerKey * 397 ^ ArtikelKey;
        }
    }
}
