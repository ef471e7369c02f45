using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    /// <summary>
    /// ArtikelDTO with Warehouse information for storing in storage.
    /// </summary>
    public class ArtikelWarehoused : Artikel
    {
        #region Properties

        /// <summary>
        /// Quantity at the named storage place.
        /// </summary>
        public double MengeAktuell { get; set; }
        public string LagerPlatzName { get; set; }

        /// <summary>
        /// Menge including warehouse in warehousing area.
        /// </summary>
        public double MengeGesammt { get; set; }

        #endregion Properties
    }
}
