// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant
{
    public class MobileLieferantDto
    {
        public int LieferantKey { get; set; }

        public string Firma { get; set; }

        public string Land { get; set; }

        public string LieferantNr { get; set; }

        public string Ort { get; set; }

        public string Plz { get; set; }
    }
}
