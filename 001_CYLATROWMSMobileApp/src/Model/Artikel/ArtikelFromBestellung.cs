/*
 * Adds ordered and delivered quantities to an article. The inherited AssignValuesFrom copies
 * neither of them.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelFromBestellung : Artikel
    {
        #region Properties

        public double Menge { get; set; }
        public double MengeGeliefert { get; set; }

        #endregion Properties
    }
}
