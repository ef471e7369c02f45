/*
 * Extends a box place with an order and with target and actual quantities, both for the whole box
 * and for one article.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    public class BoxPlatzArtikel : BoxPlatz
    {
        #region Properties

        public string Bestellung { get; set; }
        public double SollMengeInBox { get; set; }
        public double IstMengeInBox { get; set; }
        public double IstMengeInBoxArtikel { get; set; }
        public double SollMengeInBoxArtikel { get; set; }
        
        #endregion Properties
    }
}
