// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image
{
    public class MobileImageDto
    {
        public int BildKey { get; set; }

        public byte[] Bild { get; set; }

        public int Breite { get; set; }

        public int Hoehe { get; set; }
    }
}
