/*
 * Holds one keyed order line: an article and the quantity ordered of it.
 */
using Newtonsoft.Json;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung
{
    public class BestellPosition : KeyObject
    {
        #region Properties

        public double Menge { get; set; }
        public Artikel.Artikel Artikel { get; set; }

        #endregion Properties
    }
}
