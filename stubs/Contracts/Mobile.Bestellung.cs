// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung
{
    public class MobileLieferantenBestellungDto
    {
        public int LieferantenBestellungKey { get; set; }

        public int LieferantenKey { get; set; }

        public string BestellNr { get; set; }

        public string Lieferant { get; set; }

        public DateTime Erstellt { get; set; }

        public DateTime Lieferdatum { get; set; }

        public bool IsExternalWarehouse { get; set; }
    }
}
