using System;
using System.Linq;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic {

    /// <summary>
    /// This class can be used, if a list of Artikel with the quantity to be booked shall be created. Th user can either select a oder lagerplatz or an artikel, if he wants to add a new one.
    /// </summary>
    /// <typeparam name="TArtikel">The type of <see cref="Model.Artikel.Artikel"/> the list shall contain.</typeparam>
    /// <typeparam name="TArtikelInfo">The info relevant for the specific workflow, e.g. <see cref="WarenBuchungArtikelInfoFuWareneingang"/> or <see cref="Model.WarenBuchung.WarenBuchungArtikelInfoFuUmlagerung"/></typeparam>
    public abstract class SelectLagerPlatzForArtikelListViewModel<TArtikel, TArtikelInfo> : SelectLagerPlatzForArtikelViewModel, ISelectLagerPlatzForArtikelListViewModel
        where TArtikel : Model.Artikel.Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new() {

        /// <summary>
        /// This is created once in the constructor and never replaced. Event handlers attached in
        /// OnAppearing therefore always stay on the same instance.
        /// </summary>
        private readonly ArtikelEingabeViewModel<TArtikel, TArtikelInfo> artikelEingabeViewModel;

        /// <summary>
        /// The selection is kept as the domain item, not as its row view model. Rows are rebuilt by
        /// UpdateArtikel, and the matching row is looked up again on each read.
        /// </summary>
        private WarenBuchungArtikel<TArtikel, TArtikelInfo> selectedWarenBuchungArtikel;
        private bool isLagerPlatzEingabeVisible;


        /// <summary>
        /// This method will be called, when a <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/> shall be created e.g. to add it to the list.
        /// </summary>
        /// <param name="warenBuchungArtikel">The <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/> the created <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/> shall reference.</param>
        /// <returns>A new and specific <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/>, dependent on the workflow handled by the specific subclass view model.</returns>
        protected abstract WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> CreateArtikelViewModel(WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel);

        /// <summary>
        /// Creates the view model with the given lagerplatz provider and artikel list.
        /// </summary>
        /// <param name="parameters">The parameter, which will be passed to the constructor of the basis class.</param>
        /// <param name="selectLagerPlatz">The provider for the <see cref="ISelectLagerPlatz.LagerPlatzServiceRequest"/>.</param>
        /// <param name="artikelListDomain">The live handler for the <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/>'s in the list.</param>
        protected SelectLagerPlatzForArtikelListViewModel(IPageViewModelParams parameters, ISelectLagerPlatz selectLagerPlatz, IArtikelListDomain<TArtikel, TArtikelInfo> artikelListDomain) :
            base(parameters, selectLagerPlatz) {

            // The domain is required. The constructor, Dispose and all list operations use it
            // without a null check.
            ArtikelListDomain = artikelListDomain ?? throw new ArgumentNullException(nameof(artikelListDomain));
            Artikel = new ObservableRangeCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>>();

            // Set up the artikel input.
            artikelEingabeViewModel = CreateSubViewModel<ArtikelEingabeViewModel<TArtikel, TArtikelInfo>>();
            // The item input starts hidden, so the page opens with location or item entry. It is
            // shown only once a list entry is selected or an item needs more input.
            artikelEingabeViewModel.AreEditControlsEnabled = true;
            artikelEingabeViewModel.IsVisible = false;
            isLagerPlatzEingabeVisible = true;

            // Set up the menge eingabe.
            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            // Only manual and locked quantity modes are offered for the quantity added with each
            // scan.
            MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);

            // Register to events
            ArtikelListDomain.OnMengeChanged += ArtikelListDomain_OnMengeChanged;
            // Only the count change of the domain list is watched. If the list is null at
            // construction, the rows are never rebuilt from collection changes.
            if (ArtikelListDomain.Artikel != null) {
                ArtikelListDomain.Artikel.CollectionChanged += Artikel_CollectionChanged;
            }

            DesiredFocusIdentifier = nameof(ArtikelOrLagerPlatz);
        }


        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.ArtikelEingabe" />
        public ArtikelEingabeViewModel<TArtikel, TArtikelInfo> ArtikelEingabe => artikelEingabeViewModel;

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.ArtikelEingabeViewModel" />
        public IArtikelEingabeViewModel ArtikelEingabeViewModel => ArtikelEingabe;

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.MengenEingabeViewModel" />
        public MengenEingabeViewModel MengenEingabeViewModel { get; }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.MengeTitle" />
        public string MengeTitle { get; protected set; }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.Artikel" />
        public ObservableRangeCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>> Artikel { get; set; }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.SelectedItemInArtikel" />
        public WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> SelectedItemInArtikel {
            // The getter searches the current rows on every read. After a rebuild it returns the
            // new row for the same item, or null if that item was removed.
            get => GetCurrentArtikelViewModel();
            set {
                // A null value clears the selection, which hides the item input and shows location
                // entry again.
                selectedWarenBuchungArtikel = value?.BuchungArtikel;
                OnPropertyChanged(nameof(SelectedItemInArtikel));
                UpdateEingabeVisibilityAccordingToSelectedArtikel();
            }
        }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.ArtikelListDomain" />
        public IArtikelListDomain<TArtikel, TArtikelInfo> ArtikelListDomain { get; }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.IsLagerPlatzEingabeVisible" />
        public bool IsLagerPlatzEingabeVisible {
            get => isLagerPlatzEingabeVisible;
            set => Set(ref isLagerPlatzEingabeVisible, value);
        }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.Reset" />
        public override void Reset() {
            base.Reset();
            selectedWarenBuchungArtikel = null;
        }


        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.GetCurrentFocusIdentifier" />
        public override string GetCurrentFocusIdentifier() {
            // While the item input is visible, it owns the focus, not the location field.
            if (ArtikelEingabe.IsVisible) {
                return ArtikelEingabe.GetCurrentFocusIdentifier();
            }
            return base.GetCurrentFocusIdentifier();
        }

        /// <inheritdoc cref="ISelectLagerPlatzForArtikelListViewModel.SetFocusToDesiredIdentifier" />
        public override bool SetFocusToDesiredIdentifier() {
            // If the item input cannot take the desired focus, the location field of the base
            // class is tried next.
            if (ArtikelEingabe.IsVisible && ArtikelEingabe.SetFocusToDesiredIdentifier()) {
                return true;
            }
            return base.SetFocusToDesiredIdentifier();
        }


        /// <inheritdoc cref="PageViewModel.Dispose(bool)"/>
        protected override void Dispose(bool disposing) {
            // Unsubscribing from the domain here keeps it from holding on to this page after
            // disposal.
            if (disposing) {

                // Unregister from events
                ArtikelListDomain.OnMengeChanged -= ArtikelListDomain_OnMengeChanged;
                if (ArtikelListDomain.Artikel != null) {
                    ArtikelListDomain.Artikel.CollectionChanged -= Artikel_CollectionChanged;
                }
            }

            base.Dispose(disposing);
        }


        protected override int GetCurrentArtikelId() {
            // 0 stands for "no item in process". It is also passed on as the item id for the
            // occupied location request.
            return ArtikelListDomain.ArtikelInProcess?.Artikel.Key ?? 0;
        }

        /// <inheritdoc cref="PageViewModel.OnAppearing(bool)" />
        protected override void OnAppearing(bool isPushed) {
            base.OnAppearing(isPushed);

            // Register to events 
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled += ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted += ArtikelEingabe_OnDeleted;

            // The rows are rebuilt on every appearance, because the domain list may have changed
            // while the page was hidden.
            UpdateArtikel();
            UpdateEingabeVisibilityAccordingToSelectedArtikel();
        }

        /// <inheritdoc cref="PageViewModel.OnDisappearing(bool)" />
        protected override void OnDisappearing(bool isPopped) {
            base.OnDisappearing(isPopped);

            // Unregister from events 
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled -= ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted -= ArtikelEingabe_OnDeleted;
        }

        /// <inheritdoc cref="PageViewModel.HandleBluetoothInputInMainThread(string)" />
        protected override void HandleBluetoothInputInMainThread(string input) {
            // A scan is treated like typing into the shared field and then submitting it. The same
            // text is first tried as an item and then as a location.
            ArtikelOrLagerPlatz = input;
            SubmitArtikelOrLagerPlatzCommand.ExecuteIfCan();
        }

        /// <summary>
        /// A submitted text is first tried as an item number. If no item is found, the not found
        /// handler retries it as a location name.
        /// </summary>
        protected override void SubmitArtikelOrLagerPlatz() {
            // First remove the old event handlers
            RemoveBackgroundArtikelEingabeEvents();

            // Then add the new ones
            AddBackgroundArtikelEingabeEvents();

            // Set the necessary values of the ArtikelEingabe here, because they might be changed through search functionality.
            ArtikelEingabe.ArtikelNummer = ArtikelOrLagerPlatz;
            // The quantity chosen on this page is copied over, so each scan adds this amount.
            ArtikelEingabe.Menge = MengenEingabeViewModel.Menge;

            // Lastly, submit the WarenEingabeArtikel.
            ArtikelEingabe.SubmitArtikelCommand.ExecuteIfCan();
        }

        private void Artikel_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // Any change in the domain list, whether add, remove or replace, triggers a rebuild
            // check.
            UpdateArtikel();
        }


        /// <summary>
        /// Updates the <see cref="Artikel"/> list.
        /// </summary>
        private void UpdateArtikel() {
            // Without a domain list this collection stays empty, and ReplaceRange then clears the
            // rows.
            var artikel = new System.Collections.ObjectModel.ObservableCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>>();

            // The rows are always rebuilt from the domain list, also when its count is unchanged.
            if (ArtikelListDomain?.Artikel != null) {
                foreach (var artikelItem in ArtikelListDomain.Artikel) {
                    WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> viewModel = CreateArtikelViewModel(artikelItem);
                    artikel.Add(viewModel);
                }
            }

            // Replacing the whole range sends a single reset notification instead of one per row.
            Artikel.ReplaceRange(artikel, true);
            OnPropertyChanged(nameof(Artikel));
            // Row instances have changed, so the selected row must be looked up again for
            // bindings.
            OnPropertyChanged(nameof(SelectedItemInArtikel));

            // Lastly, do update the visibility of the eingabe and listen to stuff.
            UpdateEingabeVisibilityAccordingToSelectedArtikel();
        }

        /// <summary>
        /// Depending on <see cref="SelectedItemInArtikel"/>, this method will set the visibility of <see cref="ArtikelEingabe"/> and <see cref="IsLagerPlatzEingabeVisible"/>.
        /// </summary>
        private void UpdateEingabeVisibilityAccordingToSelectedArtikel() {
            var selectedItem = SelectedItemInArtikel;
            if (selectedItem is null) {
                HideArtikelEingabe();
                return;
            }

            ShowArtikelEingabe();
            // The entry fields are loaded from the selected list entry, so editing it changes that
            // entry and does not add a new one.
            ArtikelEingabe.SetValuesFromBuchungArtikel(selectedItem.BuchungArtikel, true, true);
        }

        /// <summary>
        /// This method will show the <see cref="ArtikelEingabe"/> and hide the <see cref="IsLagerPlatzEingabeVisible"/>, so that an artikel submitted by the user will be added or edit the list
        /// accordingly.
        /// </summary>
        private void ShowArtikelEingabe() {
            ArtikelEingabe.IsVisible = true;
            IsLagerPlatzEingabeVisible = false;
            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// This method will hide the <see cref="ArtikelEingabe"/> and show the <see cref="IsLagerPlatzEingabeVisible"/>, so that the user can select a or enter a new lagerplatz.
        /// </summary>
        private void HideArtikelEingabe() {
            ArtikelEingabe.IsVisible = false;
            IsLagerPlatzEingabeVisible = true;
            // Each time the input is hidden, the quantity for the next scan goes back to 1.
            MengenEingabeViewModel.HandleMengenSelection(1);
            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Returns the <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/>, which is currently selected.
        /// </summary>
        /// <returns>The currently selected <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/>, if there is one.</returns>
        private WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> GetCurrentArtikelViewModel() {
            return GetArtikelViewModel(selectedWarenBuchungArtikel);
        }

        /// <summary>
        /// Returns the <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/>, which is associated with the given <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/>.
        /// </summary>
        /// <param name="warenBuchungArtikel">The element fo which the<see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/> shall be found.</param>
        /// <returns>The <see cref="WarenBuchungArtikelViewModel{TArtikel,TArtikelInfo}"/> of the provided <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/>,
        /// if one exists in <see cref="Artikel"/>.</returns>
        private WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> GetArtikelViewModel(WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel) {
            // Matching uses Equals on the domain item. If there is no match, or the list is null,
            // the result is null.
            return Artikel?.FirstOrDefault(vm => vm.BuchungArtikel.Equals(warenBuchungArtikel));
        }

        /// <summary>
        /// These handlers are only needed during one submit from the shared field. Each of them
        /// removes all three again.
        /// </summary>
        private void AddBackgroundArtikelEingabeEvents() {
            ArtikelEingabe.OnNotFoundException += ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz += ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        private void RemoveBackgroundArtikelEingabeEvents() {
            ArtikelEingabe.OnNotFoundException -= ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz -= ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }
        private void ArtikelEingabe_OnDeleted(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel) {
            ArtikelListDomain.DeleteArtikel(buchungArtikel);
            // The selection is cleared after the delete, so the item input hides and location
            // entry returns.
            SelectedItemInArtikel = null;
        }

        private void ArtikelEingabe_OnCancelled() {
            SelectedItemInArtikel = null;
        }

        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel) {
            // With no selection, the input came from a scan or typed text and is added to the
            // list. With a selection, the selected entry is replaced.
            if (SelectedItemInArtikel == null) {
                FinishBackgroundArtikelEingabe(buchungArtikel);
            } else {
                // If an artikel was already selected, update its value in the artikel list
                ArtikelListDomain.UpdateArtikel(selectedWarenBuchungArtikel, buchungArtikel);
            }
            SelectedItemInArtikel = null;
            // The input is reset after the selection is cleared, so its fields do not carry into
            // the next scan.
            ArtikelEingabe.Reset();
        }

        private void FinishBackgroundArtikelEingabe(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel) {
            // Remove unnecessary events
            RemoveBackgroundArtikelEingabeEvents();

            // Remove the artikel nr, since it shall be used again
            ArtikelOrLagerPlatz = string.Empty;

            // Serial number items are not added in bulk and must be booked one at a time. The
            // shared field was already cleared above, so the user can scan again.
            if ((buchungArtikel.Artikel.IsSeriennummerverfolgung)) {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_Seriennummerartikel_Einzeln_Einlagern"));
                return;
            }

            // If the item is already in the list, its quantity grows and OnMengeChanged reports
            // the new total. Otherwise the item is added and this line reports its quantity.
            if (ArtikelListDomain.ContainsArtikel(buchungArtikel)) {
                ArtikelListDomain.AddMengeToArtikel(buchungArtikel);
            } else {
                ArtikelListDomain.AddArtikel(buchungArtikel);
                TextBroadcastService.Broadcast(TextBroadcastType.Success, null, $"{buchungArtikel.ArtikelInfo.Menge}");
            }
        }

        private void ArtikelListDomain_OnMengeChanged(double neueMenge, WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel) {
            TextBroadcastService.Broadcast(TextBroadcastType.Success, null, $"{neueMenge}");
        }

        private void ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput(Model.Artikel.Artikel artikel) {
            RemoveBackgroundArtikelEingabeEvents();

            // Remove the text, that the user can enter new values again.
            ArtikelOrLagerPlatz = string.Empty;

            // The item needs more input, such as batch or best-before data, so the full item input
            // is opened.
            ShowArtikelEingabe();

            if (artikel.IsMhdArtikel || artikel.IsChargeArtikel) {
                if (artikel is ArtikelAufPlatzMitMhdChargen artikelAufPlatzMitMhdChargen) {

                    var validMhdChargeCombinations = new System.Collections.Generic.List<ArtikelAufWarenLagerPlatzItem>();

                    // Based on the list of possible mhd/charge combinations, remove the count of already booked artikel in this artikel am this lagerplatz.
                    foreach (var mhdChargenArtikel in artikelAufPlatzMitMhdChargen.MhdChargen) {
                        // The list rows are checked against item key, batch and best-before date,
                        // so only the quantity already listed for that exact combination is
                        // subtracted.
                        var alreadyBookedArtikel = Artikel.FirstOrDefault(a => a.BuchungArtikel.Artikel.Key == mhdChargenArtikel.Key
                                                                               && a.BuchungArtikel.ArtikelInfo.Charge == mhdChargenArtikel.ChargeNummer
                                                                               && a.BuchungArtikel.ArtikelInfo.Mhd == mhdChargenArtikel.Mhd);

                        // The quantity still available is reduced directly on the item's own
                        // entry, for example 10 on the location minus 4 already listed leaves 6.
                        // An entry that drops to 0 or below is not offered.
                        mhdChargenArtikel.MengeAktuell -= alreadyBookedArtikel?.BuchungArtikel.ArtikelInfo.Menge ?? 0;
                        if (mhdChargenArtikel.MengeAktuell > 0) {
                            validMhdChargeCombinations.Add(mhdChargenArtikel);
                        }
                    }

                    ArtikelEingabe.ValidMhdChargeCombinations = validMhdChargeCombinations;
                }
            }
        }

        private void ArtikelEingabe_Background_OnStoppedDueToMissingLizenz() {
            RemoveBackgroundArtikelEingabeEvents();

            // Remove the text, that the user can enter new values again.
            ArtikelOrLagerPlatz = string.Empty;
        }

        private void ArtikelEingabe_Background_OnNotFoundException() {
            // A text that is not an item number is looked up as a location name.
            RemoveBackgroundArtikelEingabeEvents();
            // This is already the request with the lagerplatznummer
            LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
            LagerPlatzServiceRequest.Refresh();
        }
    }
}
