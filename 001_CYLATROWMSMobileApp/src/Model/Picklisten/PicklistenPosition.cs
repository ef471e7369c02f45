/*
 * One pick list line: the article and quantity to pick, the storage place it is taken from,
 * storage entries with factors, status, whether batch or best-before data is required, and the box
 * place and order key it goes to.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPosition : KeyObject
    {
        public double PickMenge { get; set; }
        public string WarenLagerPlatzName { get; set; }
        public int WarenLagerPlatzKey { get; set; }
        public Artikel.Artikel Artikel { get; set; }
        public List<ArtikelSpeicherMitFaktor> ArtikelSpeicherList { get; set; }
        public PicklistenPositionStatus Status { get; set; }
        public bool IsChargenPflicht { get; set; }
        public bool IsMhdPflicht { get; set; }
        public int BoxPlatzKey { get; set; }
        public string BoxPlatzName { get; set; }
        public int AuftragKey { get; set; }
    }
}
