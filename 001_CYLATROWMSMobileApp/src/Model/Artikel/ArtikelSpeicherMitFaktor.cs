/*
 * Pairs an article number with a factor and has no other behavior.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSpeicherMitFaktor
    {
        public string Nummer { get; set; }

        public double Faktor { get; set; }
    }
}
