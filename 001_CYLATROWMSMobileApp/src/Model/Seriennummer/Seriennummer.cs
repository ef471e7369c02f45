/*
 * Serial number tied to an article key and a LagerArtikelKey. EnteredSeriennummer adds an
 * OldNummer string.
 */
namespace CYLATRO.WMS.MobileApp.Model.Seriennummer
{
    public class EnteredSeriennummer : Seriennummer
    {
        public string OldNummer { get; set; }
    }

    public class Seriennummer
    {
        public string Nummer { get; set; }

        public int ArtikelKey { get; set; }

        public int LagerArtikelKey { get; set; }
    }
}
