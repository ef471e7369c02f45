/*
 * Holds an order key and its order number.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung
{
    public class Bestellung : KeyObject
    {
        #region Properties

        public string BestellNr { get; set; }

        #endregion Properties
    }
}
