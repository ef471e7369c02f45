/*
 * Wraps a supplier for list display. It builds a localized number line and a location line from
 * Plz and Ort.
 */
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class LieferantViewModel : BaseViewModel
    {
        public LieferantViewModel(IBaseViewModelParams parameters, Lieferant lieferant) : base(parameters)
        {
            Lieferant = lieferant ?? throw new ArgumentNullException(nameof(lieferant));
            Model = lieferant;

            LieferantNr = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Lieferant_Nummer", Lieferant.LieferantNr);
            // The location line joins postal code and town with one space, for example "12345
            // Town".
            Ort = $"{Lieferant.Plz} {Lieferant.Ort}";
        }

        public Lieferant Lieferant { get; }

        public string LieferantNr { get; }
        public string Ort { get; }
    }
}
