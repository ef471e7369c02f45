/*
 * Pick list header: name, QuickSlot and EinArtikelPickliste as integers, order count, article
 * quantity, timestamp, comment, status, priority, express flag and the key of the picking cart.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class Pickliste : KeyObject
    {
        public string Name { get; set; }

        public int QuickSlot { get; set; }

        public int EinArtikelPickliste { get; set; }

        public int AnzahlAuftrage { get; set; }

        public double ArtikelMenge { get; set; }

        public DateTime Zeitstempel { get; set; }

        public string Kommentar { get; set; }

        public PicklistenStatus Status { get; set; }

        public int Prio { get; set; }

        public bool IsExpress { get; set; }

        public int PickwagenKey { get; set; }
    }
}
