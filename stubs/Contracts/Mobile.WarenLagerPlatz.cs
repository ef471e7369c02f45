// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz
{
    /// <summary>
    /// A storage place; the variants below add what the different place lists show.
    /// </summary>
    public class MobileWarenLagerPlatzDto
    {
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Number of the place status (the app's LagerPlatzStatus).
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Number of the place type (the app's LagerPlatzTyp).
        /// </summary>
        public int Typ { get; set; }
    }

    public class MobileWarenLagerPlatzWithMengeDto : MobileWarenLagerPlatzDto
    {
        public double MengeGesamt { get; set; }
    }

    public class MobileWarenLagerPlatzVorschlagDto : MobileWarenLagerPlatzDto
    {
        public double AnzahlGesammt { get; set; }

        public bool IsPlatzWoArtikelLag { get; set; }

        public bool IsVorgabe { get; set; }
    }

    public class MobileWarenLagerPlatzInventurDto : MobileWarenLagerPlatzDto
    {
        public double IstMenge { get; set; }

        public double SollMenge { get; set; }

        public bool InvGezaehlt { get; set; }
    }

    public class MobileWarenLagerPlatzArtikelDto : MobileWarenLagerPlatzDto
    {
        public double MengeAktuell { get; set; }
    }

    public class MobileWarenLagerPlatzAllInfoDto : MobileWarenLagerPlatzDto
    {
        public int GewichtMax { get; set; }

        public DateTime WmsInventurDatum { get; set; }

        public string Kommentar { get; set; }
    }
}
