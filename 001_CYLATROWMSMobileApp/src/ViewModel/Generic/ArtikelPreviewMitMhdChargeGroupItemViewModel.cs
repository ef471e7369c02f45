/*
 * Row for one MHD/Charge combination below a group header. It shows an empty title and puts all of
 * its text into Details. Details holds the formatted quantity with " x ", then the localized
 * Charge text if a Charge number is set, then the localized MHD text if a date is set, joined by
 * spaces. Parent links back to the grouped article, so a selection can load all of its
 * combinations.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <inheritdoc />
    public class ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel> : PreviewModel<TArtikel>
        where TArtikel : ArtikelAufPlatzMitMhdChargen
    {
        /// <inheritdoc />
        public ArtikelPreviewMitMhdChargeGroupItemViewModel(
            IBaseViewModelParams parameters,
            IMengeFormatter mengeFormatter,
            TArtikel artikelAufPlatzMitMhdChargen)
            : base(parameters, artikelAufPlatzMitMhdChargen)
        {
            MengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // The base constructor computed Details while MengeFormatter was still null, which
            // gave null. This call recomputes them now that the formatter is set.
            UpdateDetails();
        }

        /// <summary>
        /// Set by the list view model right after creation; it holds the full grouped article, not
        /// this row's single combination.
        /// </summary>
        public ArtikelAufPlatzMitMhdChargen Parent { get; set; }

        private IMengeFormatter MengeFormatter { get; }

        /// <inheritdoc />
        protected override string GetDetails()
        {
            if (MengeFormatter == null)
            {
                // Only happens during base construction; the constructor replaces it.
                return null;
            }

            string formattedMenge =
                MengeFormatter.FormatMengeAufPlatz(DefinedModel.MengeAktuell, DefinedModel.MengeAufPickliste);
            var orderedDetails = new List<string> { $"{formattedMenge} x" };

            if (!string.IsNullOrEmpty(DefinedModel.ChargeNummer))
            {
                string chargeInfoText = LocalizationProvider.Localize(
                    "ArtikelAufPlatz_MhdChargeCombination_Charge",
                    DefinedModel.ChargeNummer);
                orderedDetails.Add(chargeInfoText);
            }

            // Year 1 is the year of default(DateTime), so an MHD that was never set is left out.
            if (DefinedModel.Mhd.Year > 1)
            {
                string mhdText = DateTimeFormatter.ToShortDate(DefinedModel.Mhd);
                string mhdInfoText =
                    LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Mhd", mhdText);
                orderedDetails.Add(mhdInfoText);
            }

            // Example: a Charge number and no MHD give "<menge> x <Charge text>". With neither,
            // only "<menge> x" remains.
            return string.Join(" ", orderedDetails);
        }

        /// <inheritdoc />
        protected override string GetTitle()
            => string.Empty;
    }
}
