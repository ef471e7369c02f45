// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using System.Collections.Generic;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur
{
    public class MobileInventurDto
    {
        public int InventurKey { get; set; }

        public DateTime AngelegtAm { get; set; }

        public string Kommentar { get; set; }

        /// <summary>
        /// Number of the stocktake status (the app's InventurStatus).
        /// </summary>
        public int Status { get; set; }

        public int VerbliebenePlaetze { get; set; }
    }

    public class MobileInventurDatenDto
    {
        public int VerbliebenePlaetze { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public List<MobileArtikelSpeicherMitMhdChargeDto> MhdOrChargeArtikel { get; set; }

        public List<MobileArtikelInventurDto> GezaehlteArtikelAufPlatz { get; set; }

        public List<MobileArtikelInventurDto> ErrorArtikel { get; set; }

        public double SollMengeAufPlatz { get; set; }
    }
}
