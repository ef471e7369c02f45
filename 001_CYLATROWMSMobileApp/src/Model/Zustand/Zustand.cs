namespace CYLATRO.WMS.MobileApp.Model.Zustand
{
    /// <summary>
    /// Condition of an article (e.g. new, used, defective) with its display colour.
    /// </summary>
    public class Zustand : KeyObject
    {
        #region Properties

        public string Name { get; set; }

        public string Color { get; set; }

        #endregion Properties
    }
}
