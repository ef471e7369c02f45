// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System.Collections.Generic;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result
{
    public class MobileArtikelBuchungSuccesfullDto
    {
        public int ArtikelKey { get; set; }

        public string ArtikelNummer { get; set; }

        public int ListIndex { get; set; }

        public double Menge { get; set; }
    }

    /// <summary>
    /// Result of a booking of several articles: what was booked and which inputs failed.
    /// </summary>
    public class MobileSammelBuchungResultDto
    {
        public double ErfolgreichGebuchteMenge { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public List<MobileArtikelErrorDto> FehlerBeiArtikelEingabe { get; set; }

        public List<MobileArtikelBuchungSuccesfullDto> ErfolgreichGebucht { get; set; }
    }

    public class MobileFreierWareneinganResultDto : MobileSammelBuchungResultDto
    {
        public int LieferantenBestellungKey { get; set; }

        public string LieferantenBestellungNr { get; set; }
    }

    public class MobileBoxenTauschenResultDto
    {
        public MobileBoxPlatzDto FromBoxPlatz { get; set; }

        public MobileBoxPlatzDto ToBoxPlatz { get; set; }

        public bool AreBoxesEmpty { get; set; }
    }
}
