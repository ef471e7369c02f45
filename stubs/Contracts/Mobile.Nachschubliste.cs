// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste
{
    /// <summary>
    /// Kind of replenishment list; the number is sent in the URLs.
    /// </summary>
    public enum MobileNachschublisteType
    {
        UnvollstaendigeArtikel = 0,
        DynamischeNachschubliste = 1,
        StatischeNachschubliste = 2
    }

    public class MobileNachschublisteDto
    {
        public MobileNachschublisteType Type { get; set; }

        public double Menge { get; set; }

        public bool BereitsInBearbeitung { get; set; }
    }
}
