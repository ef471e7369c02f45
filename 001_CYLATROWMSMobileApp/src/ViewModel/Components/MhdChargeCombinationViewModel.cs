/*
 * Builds a one-line title for an article entry from its current quantity, its ChargeNummer and its
 * Mhd, and gives an empty detail text.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MhdChargeCombinationViewModel<TArtikel> : PreviewModel<TArtikel> where TArtikel : ArtikelAufWarenLagerPlatzItem
    {
        public MhdChargeCombinationViewModel(IBaseViewModelParams parameters, TArtikel artikel) : base(
            parameters, artikel)
        {
        }

        /// <summary>
        /// The article may be null here; GetTitle then returns an empty title.
        /// </summary>
        public MhdChargeCombinationViewModel(IBaseViewModelParams parameters) : this(parameters, null)
        {
        }

        protected override string GetDetails()
        {
            return string.Empty;
        }

        protected override string GetTitle()
        {
            if (DefinedModel == null)
            {
                return string.Empty;
            }

            // Example: MengeAktuell 5 with ChargeNummer and Mhd both set gives "5 x", then the
            // localized charge text, then the localized date text, joined by single spaces. A part
            // without a value is skipped.
            var components = new List<string>
            {
                $"{DefinedModel.MengeAktuell} x"
            };

            // ChargeNr.
            if (!string.IsNullOrEmpty(DefinedModel.ChargeNummer))
            {
                string chargeComponent =
                    LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Charge", DefinedModel.ChargeNummer);

                components.Add(chargeComponent);
            }

            // HaltbarBis/MHD
            if (DefinedModel.Mhd.Year > 1)
            {
                // Reached only for a year above 1; a date with year 1, as a default date value
                // carries, counts as unset.
                string mhdComponent = DateTimeFormatter.ToShortDate(DefinedModel.Mhd);
                string mhd = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Mhd", mhdComponent);

                components.Add(mhd);
            }

            return string.Join(" ", components);
        }
    }
}
