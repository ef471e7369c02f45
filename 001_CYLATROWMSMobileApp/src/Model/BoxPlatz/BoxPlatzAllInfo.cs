/*
 * Extends a box place with its storage place key and name, an order, target and actual quantities,
 * a status, a timestamp and a further info object.
 */
using System;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    public class BoxPlatzAllInfo : BoxPlatz
    {
        #region Properties

        public int WarenLagerPlatzKey { get; set; }
        public string Bestellung { get; set; }
        public double SollMengeInBox { get; set; }
        public double IstMengeInBox { get; set; }
        public BoxPlatzStatus Status { get; set; }
        public DateTime Zeitstempel { get; set; }

        public string WarenlagerPlatz { get; set; }

        public BoxPlatzInfo Info { get; set; }

        #endregion Properties
    }
}
