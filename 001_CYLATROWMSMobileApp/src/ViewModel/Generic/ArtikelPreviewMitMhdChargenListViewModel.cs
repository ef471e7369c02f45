/*
 * Turns each article of an IArtikelAufPlatzMitMhdChargenServiceListRequest into list rows. Each
 * article gets one group header, followed by one item row per MHD/Charge entry if it is an MHD or
 * Charge article. When the request later raises OnDidAppendMhdChargen for an article, item rows
 * for its entries are built and appended at the end of the list, without a new header. The
 * constructor subscribes to that event, and Dispose(true) unsubscribes.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <inheritdoc />
    public class ArtikelPreviewMitMhdChargenListViewModel<TArtikel> :
        ServiceListRequestListViewModel<TArtikel, PreviewModel<TArtikel>, IServiceListRequest<TArtikel>>
        where TArtikel : ArtikelAufPlatzMitMhdChargen, new()
    {
        /// <summary>
        /// Kept with its specific type because the base only knows
        /// IServiceListRequest&lt;TArtikel&gt;, which does not expose OnDidAppendMhdChargen.
        /// </summary>
        private readonly IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikel> serviceListRequest;

        /// <inheritdoc />
        public ArtikelPreviewMitMhdChargenListViewModel(
            IBaseViewModelParams parameters,
            IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikel> serviceListRequest)
            : base(parameters, serviceListRequest)
        {
            this.serviceListRequest =
                serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
            this.serviceListRequest.OnDidAppendMhdChargen += ServiceListRequest_OnDidAppendMhdChargen;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.serviceListRequest.OnDidAppendMhdChargen -= ServiceListRequest_OnDidAppendMhdChargen;
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override void AddViewModelsForResultItem(
            TArtikel model,
            List<PreviewModel<TArtikel>> viewModels)
        {
            TArtikel artikelAufPlatzMitMhdChargen = model;
            // An article with null or no entries produces no rows at all, not even a header.
            if (artikelAufPlatzMitMhdChargen.MhdChargen == null ||
                artikelAufPlatzMitMhdChargen.MhdChargen.Count == 0)
            {
                return;
            }

            var artikelAufPlatzMitMhdChargenGroupHeader =
                CreateViewModel<ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel>>(
                    artikelAufPlatzMitMhdChargen);
            viewModels.Add(artikelAufPlatzMitMhdChargenGroupHeader);

            // An article that is neither an MHD nor a Charge article shows only its header, even
            // when it has several entries.
            if (artikelAufPlatzMitMhdChargen.IsChargeArtikel || artikelAufPlatzMitMhdChargen.IsMhdArtikel)
            {
                AddViewModelsForMhdChargen(viewModels, artikelAufPlatzMitMhdChargen);
            }
        }

        private void AddViewModelsForMhdChargen(
            List<PreviewModel<TArtikel>> viewModels,
            TArtikel artikelAufPlatzMitMhdChargen)
        {
            foreach (ArtikelAufPlatzMitMhdChargen mhdCharge in artikelAufPlatzMitMhdChargen.MhdChargen)
            {
                // Each entry is copied into a fresh TArtikel, which the new() constraint allows.
                // This way the row's model is a TArtikel, as PreviewModel<TArtikel> requires.
                var artikelMhdCharge = new TArtikel();
                artikelMhdCharge.AssignValuesFrom(mhdCharge);

                var artikelAufPlatzMitMhdChargenViewModel =
                    CreateViewModel<ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel>>(artikelMhdCharge);
                // The selecting page reads Parent to load every combination of the article, not
                // just this row's one.
                artikelAufPlatzMitMhdChargenViewModel.Parent = artikelAufPlatzMitMhdChargen;
                viewModels.Add(artikelAufPlatzMitMhdChargenViewModel);
            }
        }

        /// <summary>
        /// Unlike AddViewModelsForResultItem, this adds no header and skips the MHD/Charge flag
        /// check. Every entry in the article's MhdChargen becomes an item row.
        /// </summary>
        private void ServiceListRequest_OnDidAppendMhdChargen(TArtikel artikelAufPlatzMitMhdChargen)
        {
            var subViewModels = new List<PreviewModel<TArtikel>>();
            AddViewModelsForMhdChargen(subViewModels, artikelAufPlatzMitMhdChargen);
            // append: true adds the rows after the current items instead of replacing the list.
            SetItems(subViewModels, append: true);
        }
    }
}
