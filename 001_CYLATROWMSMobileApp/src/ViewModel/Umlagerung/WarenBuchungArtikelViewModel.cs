/*
 * Relocation variant of the article line, whose quantity text shows the booked amount against the
 * amount still available.
 */
using System.Linq;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class WarenBuchungArtikelViewModel<TArtikelInfo> : Generic.WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters,
           WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel,
           IImageProvider imageProvider,
           IMengeFormatter mengeFormatter) : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
        {
        }

        protected override string GetMengenAngabe()
        {
            // Uses the batch entry whose ChargeNummer and Mhd both match the booked info. Without
            // such an entry, or without batch entries at all, it uses the article's own totals.
            var artikelAufPlatz = BuchungArtikel.Artikel.MhdChargen?.FirstOrDefault(a => a.ChargeNummer == BuchungArtikel.ArtikelInfo.Charge && a.Mhd == BuchungArtikel.ArtikelInfo.Mhd) ?? BuchungArtikel.Artikel;

            // The available amount is the current amount minus the amount already on picklists.
            // For example, 10 current, 3 on picklists and 4 booked gives the formatted forms of 4
            // and 7, as in "4/7".
            var verfuegbareMenge = artikelAufPlatz.MengeAktuell - artikelAufPlatz.MengeAufPickliste;

            var formatiertesMengenMapping = MengeFormatter.FormatMenge(verfuegbareMenge);
            var formatierteMenge = MengeFormatter.FormatMenge(BuchungArtikel.ArtikelInfo.Menge);

            return $"{formatierteMenge}/{formatiertesMengenMapping}";
        }
    }
}
