// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz
{
    public class MobileBoxPlatzDto
    {
        public BoxPlatzKey BoxPlatzKey { get; set; }

        public string BoxPlatzId { get; set; }

        public bool IsGesperrt { get; set; }

        /// <summary>
        /// Number of the place status (the app's LagerPlatzStatus).
        /// </summary>
        public int LagerPlatzStatus { get; set; }
    }

    public class MobileBoxPlatzAllInfoDto : MobileBoxPlatzDto
    {
        /// <summary>
        /// Same names and values as the app's BoxPlatzStatus, which it is mapped to.
        /// </summary>
        public enum BoxPlatzStatus
        {
            Leer = 10,
            BestellungZugewiesen = 20,
            BestellungNichtKomplett = 25,
            Gedruckt = 30
        }

        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        public string WarenlagerPlatz { get; set; }

        public string Bestellung { get; set; }

        public double SollMengeInBox { get; set; }

        public double IstMengeInBox { get; set; }

        public BoxPlatzStatus Status { get; set; }

        public DateTime Zeitstempel { get; set; }

        /// <summary>
        /// Number of the box info (the app's BoxPlatzInfo).
        /// </summary>
        public int Info { get; set; }
    }

    public class MobileBoxPlatzArtikelDto : MobileBoxPlatzDto
    {
        public string Bestellung { get; set; }

        public double SollMengeInBox { get; set; }

        public double IstMengeInBox { get; set; }

        public double IstMengeInBoxArtikel { get; set; }

        public double SollMengeInBoxArtikel { get; set; }
    }
}
