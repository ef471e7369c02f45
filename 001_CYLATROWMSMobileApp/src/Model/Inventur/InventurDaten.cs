/*
 * Data for counting one storage place in an inventory: the place's key and name, remaining places,
 * SollMengeAufPlatz, articles with best-before or batch data, articles already counted on the
 * place and articles with errors. All values are plain auto-properties, so only ObservableObject's
 * own members are involved in change handling.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Inventur
{
    public class InventurDaten : ObservableObject
    {
        public int VerbliebenePlaetze { get; set; }
        public string WarenLagerPlatzName { get; set; }
        public int WarenLagerPlatzKey { get; set; }
        public List<ArtikelSpeicherMitMhdCharge> MhdOrChargeArtikel { get; set; }
        public List<ArtikelInventur> GezaehlteArtikelAufPlatz { get; set; }
        public List<ArtikelInventur> ErrorArtikel { get; set; }
        public double SollMengeAufPlatz { get; set; }
    }
}
