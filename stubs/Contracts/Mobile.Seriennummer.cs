// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer
{
    public class MobileSeriennummerDto
    {
        public CYLATRO.Data.Contracts.Keys.LagerArtikelKey Key { get; set; }

        public int ArtikelKey { get; set; }

        public int LagerArtikelKey { get; set; }

        public string Nummer { get; set; }
    }

    /// <summary>
    /// A serial number as entered, with the number it replaces.
    /// </summary>
    public class MobileEnteredSeriennummerDto : MobileSeriennummerDto
    {
        public string OldNummer { get; set; }
    }
}
