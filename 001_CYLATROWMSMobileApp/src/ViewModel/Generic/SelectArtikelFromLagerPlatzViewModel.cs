/*
 * Base for pages where an article is taken from a storage place. The article is found either by
 * keyword search in ArtikelEingabe or by tapping a row of the place's articles, which are grouped
 * by MHD/Charge. A tapped row is copied into ArtikelEingabe, the valid MHD/Charge combinations are
 * loaded and the quantity is set. A combination is preselected when only one fits, and the list
 * selection is then cleared. Handlers are attached in OnAppearing, which also reloads the list,
 * and removed in OnDisappearing. Subclasses decide what happens when input finishes.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <inheritdoc />
    public abstract class SelectArtikelFromLagerPlatzViewModel<TArtikel, TArtikelInfo> :
        SelectArtikelViewModel<TArtikel, TArtikelInfo>
        where TArtikel : ArtikelAufPlatzMitMhdChargen, new()
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private string kompletterPlatzButtonText;

        protected abstract override void ArtikelEingabe_OnFinished(
            WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        protected SelectArtikelFromLagerPlatzViewModel(
            IPageViewModelParams parameters,
            IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IServiceListRequest<TArtikel> getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(parameters)
        {
            if (getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest == null)
            {
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            }

            if (getAllArtikelAufWarenLagerPlatzServiceRequest == null)
            {
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzServiceRequest));
            }

            // Quantity entry offers manual, locked and list modes on this page.
            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual,
                MengenEingabeMode.Locked, MengenEingabeMode.List);
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;

            // The list uses the request for all articles on the place; the keyword request serves
            // only the search in ArtikelEingabe.
            ArtikelAufPlatzListViewModel =
                CreateSubViewModel<ArtikelPreviewMitMhdChargenListViewModel<TArtikel>>(
                    getAllArtikelAufWarenLagerPlatzServiceRequest);

            KompletterPlatzCommand = CreateCommand(KompletterPlatz);
        }

        /// <summary>
        ///     Gets or sets the <see cref="ArtikelPreviewMitMhdChargenListViewModel{TArtikel}" />
        /// </summary>
        public ArtikelPreviewMitMhdChargenListViewModel<TArtikel> ArtikelAufPlatzListViewModel { get; protected set; }

        public string KompletterPlatzButtonText
        {
            get => kompletterPlatzButtonText;
            set => Set(ref kompletterPlatzButtonText, value);
        }

        public RelayCommand KompletterPlatzCommand { get; }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelAufPlatzListViewModel.OnSelectedItemChanged += ArtikelAufPlatzListViewModel_OnSelectedItemChanged;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException +=
                ArtikelAufPlatzListViewModel_OnThrewException;
            // The refresh runs after the handlers are attached, so a load error already reaches
            // ArtikelAufPlatzListViewModel_OnThrewException.
            ArtikelAufPlatzListViewModel.Refresh();
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelAufPlatzListViewModel.OnSelectedItemChanged -= ArtikelAufPlatzListViewModel_OnSelectedItemChanged;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException -=
                ArtikelAufPlatzListViewModel_OnThrewException;
        }

        protected virtual void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Empty by default, so KompletterPlatzCommand does nothing unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual void KompletterPlatz()
        {
        }

        private void ArtikelAufPlatzListViewModel_OnSelectedItemChanged(
            PreviewModel<TArtikel> artikelAufPlatzViewModel)
        {
            // A null selection, such as after the reset at the end of this method, is ignored.
            if (artikelAufPlatzViewModel == null)
            {
                return;
            }

            // The article values are copied into ArtikelEingabe before any combination is chosen.
            var buchungArtikel = new WarenBuchungArtikel<TArtikel, TArtikelInfo>(artikelAufPlatzViewModel.DefinedModel);
            ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikel);

            if (artikelAufPlatzViewModel is ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel>
                artikelAufPlatzGroupHeaderViewModel)
            {
                SetMhdChargeCombinationsForArtikel(artikelAufPlatzViewModel.DefinedModel);

                // With several combinations, the quantity starts at 1 and none is preselected.
                // With a single one, the full MengeAktuell is taken and that combination is
                // selected.
                if (artikelAufPlatzGroupHeaderViewModel.HasDifferentMhdChargen())
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(1);
                }
                else
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(
                        artikelAufPlatzGroupHeaderViewModel.DefinedModel.MengeAktuell);
                    SelectMhdChargeCombination(artikelAufPlatzGroupHeaderViewModel.DefinedModel);
                }
            }
            else if (artikelAufPlatzViewModel is ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel>
                artikelAufPlatzItemViewModel)
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(artikelAufPlatzItemViewModel.DefinedModel.MengeAktuell);
                // The item row's model holds only one combination, so the parent's full list is
                // loaded first. Only then can the row's combination be found among the loaded view
                // models.
                SetMhdChargeCombinationsForArtikel(artikelAufPlatzItemViewModel.Parent);
                SelectMhdChargeCombination(artikelAufPlatzItemViewModel.DefinedModel);
            }

            // Clearing the selection lets the same row be tapped again.
            ArtikelAufPlatzListViewModel.SelectedItem = null;
        }

        private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            // After input stops as wrong or missing, the combinations are reloaded for the entered
            // article.
            SetMhdChargeCombinationsForArtikel(artikel);
        }

        private void SetMhdChargeCombinationsForArtikel(Artikel artikel)
        {
            // Only MHD or Charge articles have combinations; for others,
            // ValidMhdChargeCombinations stays as it was.
            if (!artikel.IsMhdArtikel && !artikel.IsChargeArtikel)
            {
                return;
            }

            if (artikel is ArtikelAufPlatzMitMhdChargen artikelAufPlatzMitMhdChargen)
            {
                // A new list is handed over, so later changes to MhdChargen do not alter the valid
                // set.
                ArtikelEingabe.ValidMhdChargeCombinations =
                    new System.Collections.Generic.List<ArtikelAufWarenLagerPlatzItem>(
                        artikelAufPlatzMitMhdChargen.MhdChargen);
                // With exactly one entry, the quantity becomes the article's MengeAktuell and that
                // entry is preselected.
                if (artikelAufPlatzMitMhdChargen.MhdChargen.Count == 1)
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(artikelAufPlatzMitMhdChargen.MengeAktuell);
                    SelectMhdChargeCombination(artikelAufPlatzMitMhdChargen.MhdChargen.First());
                }
            }
        }

        /// <summary>
        /// Searches the view models ArtikelEingabe built from ValidMhdChargeCombinations, so it
        /// only works after those are set.
        /// </summary>
        private void SelectMhdChargeCombination(ArtikelAufPlatzMitMhdChargen artikel)
        {
            if (!artikel.IsMhdArtikel && !artikel.IsChargeArtikel)
            {
                return;
            }

            // Matching relies on the models' Equals, and the first match wins.
            var mhdChargeCombination =
                ArtikelEingabe.ValidMhdChargeCombinationViewModels.FirstOrDefault(
                    (MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> c) =>
                        c.DefinedModel?.Equals(artikel) ==
                        true);

            // No match leaves the current selection unchanged.
            if (mhdChargeCombination == null)
            {
                return;
            }

            ArtikelEingabe.SelectedMhdChargeCombination = mhdChargeCombination;
        }
    }
}
