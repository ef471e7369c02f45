/*
 * Wraps a supplier order for list display. It formats the creation and delivery dates as short
 * dates and inserts them, and the supplier, into localized text lines.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class LieferantenBestellungViewModel : BaseViewModel
    {
        public LieferantenBestellungViewModel(IBaseViewModelParams parameters, LieferantenBestellung bestellung) : base(parameters)
        {
            Bestellung = bestellung ?? throw new ArgumentNullException(nameof(bestellung));
            Model = bestellung;

            Firma = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Firma", Bestellung.Lieferant);
            // Both dates go through DateTimeFormatter.ToShortDate before localization, so the
            // order's date fields are shown without a time part.
            var erstellt = DateTimeFormatter.ToShortDate(Bestellung.Erstellt);
            Erstellt = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Erstellt", erstellt);
            var lieferdatum = DateTimeFormatter.ToShortDate(Bestellung.Lieferdatum);
            Lieferdatum = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Lieferdatum", lieferdatum);
        }

        public LieferantenBestellung Bestellung { get; }

        public string Firma { get; }
        public string Erstellt { get; }
        public string Lieferdatum { get; }
    }
}
