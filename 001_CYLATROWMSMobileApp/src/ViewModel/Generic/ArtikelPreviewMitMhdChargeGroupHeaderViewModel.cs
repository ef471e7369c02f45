/*
 * Group header row for an article on a storage place that carries MHD/Charge entries. Its title is
 * the formatter's text for MengeAktuell and MengeAufPickliste, then " x ", then the article name.
 * The constructor builds that title at once and listens to the model's PropertyChanged. Whenever
 * MhdChargen changes, the title is rebuilt on the main thread. Dispose(true) removes that handler
 * again.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <inheritdoc />
    public class ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel> :
        ArtikelPreviewModel<TArtikel> where TArtikel : ArtikelAufPlatzMitMhdChargen
    {
        /// <inheritdoc />
        public ArtikelPreviewMitMhdChargeGroupHeaderViewModel(
            IBaseViewModelParams parameters,
            IImageProvider imageProvider,
            IMengeFormatter mengeFormatter,
            TArtikel artikelAufPlatzMitMhdChargen)
            : base(parameters, imageProvider, artikelAufPlatzMitMhdChargen)
        {
            MengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // The base constructor already set a title through PreviewModel.OnModelChanged, but
            // MengeFormatter was still null then, so GetTitle fell back to the plain name. This
            // call replaces it with the quantity title.
            UpdateTitle();
            DefinedModel.PropertyChanged += DefinedModel_PropertyChanged;
        }

        protected IMengeFormatter MengeFormatter { get; }

        /// <summary>
        /// True only for two or more entries. The selecting page uses this to decide between
        /// quantity 1 with no preselection and taking the full quantity.
        /// </summary>
        public bool HasDifferentMhdChargen()
            => DefinedModel.MhdChargen.Count > 1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DefinedModel.PropertyChanged -= DefinedModel_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            // Reached during base construction, before MengeFormatter is assigned; the plain
            // article name is used until then.
            if (MengeFormatter == null)
            {
                return base.GetTitle();
            }

            string formattedMenge =
                MengeFormatter.FormatMengeAufPlatz(DefinedModel.MengeAktuell, DefinedModel.MengeAufPickliste);
            return $"{formattedMenge} x {DefinedModel.Name}";
        }

        private void DefinedModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(ArtikelAufPlatzMitMhdChargen.MhdChargen)))
            {
                // Title is bound to the UI, so the update is dispatched to the main thread in case
                // the change is raised on another one.
                MainThreadDispatcher.Invoke(() =>
                {
                    Title = GetTitle();
                });
            }
        }
    }
}
