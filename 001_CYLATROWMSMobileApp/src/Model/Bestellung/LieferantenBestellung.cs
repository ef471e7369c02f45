/*
 * Holds a supplier order's key, number, supplier name and supplier key, creation and delivery
 * dates, and an external-warehouse flag.
 */
using System;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung
{
    public class LieferantenBestellung : KeyObject
    {
        #region Properties

        public string BestellNr { get; set; }
        public string Lieferant { get; set; }
        public DateTime Erstellt { get; set; }
        public DateTime Lieferdatum { get; set; }
        public int LieferantenKey { get; set; }

        public bool IsExternalWarehouse { get; set; }

        #endregion Properties
    }
}
