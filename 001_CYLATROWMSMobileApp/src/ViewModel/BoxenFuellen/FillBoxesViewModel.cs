/*
 * Runs the screen that moves articles from MengePickwagen into boxes for one loaded Pickliste,
 * using the shared IBoxenFuellen object as its data source. Positions are grouped by box place
 * into BoxGroupViewModels with summed quantities. A tapped or scanned article fills
 * ArtikelEingabe. Its finished result may pass through MengenBestaetigung, then always through
 * BoxenBestaetigung, before FuelleBoxFinished is called. Focus and Bluetooth input go first to the
 * visible confirmation, with MengenBestaetigung ahead of BoxenBestaetigung. Handlers are attached
 * in OnAppearing and detached in OnDisappearing, and each replacement of BoxenFuellenDaten
 * rebuilds the groups and resets the input.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class FillBoxesViewModel : ExecuteWorkflowsPage, ILoadedArtikelContainer<Artikel>
    {
        /// <summary>
        /// Turns the summed group quantities into the display strings MengePickwagen and MengeBox.
        /// </summary>
        private readonly IMengeFormatter mengeFormatter;

        public FillBoxesViewModel(IPageViewModelParams parameters,
            IBoxenFuellen boxenFuellen,
            IMengeFormatter mengeFormatter,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest) : base(parameters, getWorkflowsServiceRequest,
            WorkflowObjectId.BoxenFuellen)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            // The article input looks up scanned numbers through this page's
            // FindArtikelInLoadedLists, so only articles of the loaded lists resolve.
            ArtikelEingabe = CreateSubViewModel<StandardArtikelEingabeViewModel>();
            ArtikelEingabe.LoadedArtikelContainer = this;
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            // Starts hidden and is shown only when a finished input needs its quantity confirmed;
            // its own article input resolves through this page too.
            MengenBestaetigung = CreateSubViewModel<MengenBestaetigungViewModel>();
            MengenBestaetigung.IsVisible = false;
            MengenBestaetigung.ArtikelEingabe.LoadedArtikelContainer = this;

            // Receives the same IBoxenFuellen instance, so it works on the data this page shows.
            BoxenBestaetigung = CreateSubViewModel<BoxenBestaetigungViewModel>(boxenFuellen);

            Title = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Title");
            MengePickwagenTitle = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Menge_Pickwagen");
            MengeBoxTitle = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Menge_Box");

            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public BoxenBestaetigungViewModel BoxenBestaetigung { get; }

        public MengenBestaetigungViewModel MengenBestaetigung { get; }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        public IBoxenFuellen BoxenFuellen { get; }

        private string mengePickwagen;
        public string MengePickwagen
        {
            get => mengePickwagen;
            private set => Set(ref mengePickwagen, value);
        }

        public string MengePickwagenTitle { get; }

        private string mengeBox;
        public string MengeBox
        {
            get => mengeBox;
            private set => Set(ref mengeBox, value);
        }

        public string MengeBoxTitle { get; }

        private ObservableRangeCollection<BoxGroupViewModel> boxGroups;
        public ObservableRangeCollection<BoxGroupViewModel> BoxGroups
        {
            get => boxGroups;
            set => Set(ref boxGroups, value);
        }

        /// <summary>
        /// The getter always returns null, so a tap acts as a one-time action rather than a kept
        /// selection. The change notification then reports null back to bindings.
        /// </summary>
        public BoxItemViewModel SelectedBoxItem
        {
            get => null;
            set
            {
                SelectBoxItemViewModel(value);
                OnPropertyChanged(nameof(SelectedBoxItem));
            }
        }

        /// <summary>
        /// Delegates to the shared domain object, so lookups follow whatever BoxenFuellenDaten is
        /// currently loaded.
        /// </summary>
        public List<Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            return BoxenFuellen.FindArtikelInLoadedLists(artikelNummer);
        }

        /// <summary>
        /// Precedence is MengenBestaetigung, then BoxenBestaetigung, then the page itself; the same
        /// order is used for focus setting and Bluetooth input.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            if (MengenBestaetigung.IsVisible)
            {
                return MengenBestaetigung.GetCurrentFocusIdentifier();
            }

            if (BoxenBestaetigung.IsVisible)
            {
                return BoxenBestaetigung.GetCurrentFocusIdentifier();
            }

            return base.GetCurrentFocusIdentifier();
        }

        /// <summary>
        /// If a visible confirmation cannot place focus, the next candidate is tried instead of
        /// giving up.
        /// </summary>
        public override bool SetFocusToDesiredIdentifier()
        {
            if (MengenBestaetigung.IsVisible)
            {
                if (MengenBestaetigung.SetFocusToDesiredIdentifier())
                {
                    return true;
                }
            }

            if (BoxenBestaetigung.IsVisible)
            {
                if (BoxenBestaetigung.SetFocusToDesiredIdentifier())
                {
                    return true;
                }
            }

            return base.SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Data and quantity mode are rebuilt, and any confirmation left open is hidden, before
        /// handlers are attached. Each subscription here has a matching removal in OnDisappearing,
        /// so repeated appearances do not stack handlers.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdateData();
            UpdateMengenEingabeVisibility();

            HideMengenBestaetigung();
            HideBoxenBestaetigung();

            BoxenFuellen.PropertyChanged += BoxenFuellen_PropertyChanged;

            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;

            MengenBestaetigung.OnCancelled += MengenBestaetigung_OnCancelled;
            MengenBestaetigung.OnMengeBestaetigt += MengenBestaetigung_OnMengeBestaetigt;

            BoxenBestaetigung.OnBoxBestaetigt += BoxenBestaetigung_OnBoxBestaetigt;
            BoxenBestaetigung.OnCancelled += BoxenBestaetigung_OnCancelled;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            BoxenFuellen.PropertyChanged -= BoxenFuellen_PropertyChanged;

            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;

            MengenBestaetigung.OnCancelled -= MengenBestaetigung_OnCancelled;
            MengenBestaetigung.OnMengeBestaetigt -= MengenBestaetigung_OnMengeBestaetigt;

            BoxenBestaetigung.OnBoxBestaetigt -= BoxenBestaetigung_OnBoxBestaetigt;
            BoxenBestaetigung.OnCancelled -= BoxenBestaetigung_OnCancelled;
        }

        /// <summary>
        /// Only the BoxenFuellen workflow gets an object, the key of the loaded Pickliste; any
        /// other workflow id yields null.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            if (workflowObjectId == WorkflowObjectId.BoxenFuellen)
            {
                return new KeyObject(BoxenFuellen.BoxenFuellenDaten.PicklisteKey);
            }

            return null;
        }

        /// <summary>
        /// Routes a scan to the same target that holds focus, so a scan during a confirmation never
        /// reaches the article input.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            if (MengenBestaetigung.IsVisible)
            {
                MengenBestaetigung.HandleBluetoothInput(input);
                return;
            }

            if (BoxenBestaetigung.IsVisible)
            {
                BoxenBestaetigung.HandleBluetoothInput(input);
                return;
            }

            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <summary>
        /// Reacts only when BoxenFuellenDaten is replaced. Open confirmations are closed and the
        /// input reset because they were built from the previous data.
        /// </summary>
        private void BoxenFuellen_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(BoxenFuellen.BoxenFuellenDaten)))
            {
                UpdateData();

                HideMengenBestaetigung();
                HideBoxenBestaetigung();

                ArtikelEingabe.Reset();

                SetFocusToDesiredIdentifier();
            }
        }

        /// <summary>
        /// Groups positions by BoxPlatzKey, with the first position of a key supplying order and
        /// place fields. Example: positions on box place 7 with cart 2 / box 1 and cart 0 / box 3
        /// give one group with MengePickwagen 2, MengeBox 4 and two items.
        /// </summary>
        private void UpdateData()
        {
            var groups = new List<BoxenFuellenGroup>();

            foreach (var position in BoxenFuellen.BoxenFuellenDaten.Positionen)
            {
                var group = groups.FirstOrDefault(g => g.BoxPlatzKey == position.BoxPlatzKey);
                if (group == null)
                {
                    group = new BoxenFuellenGroup
                    {
                        BestellungKey = position.BestellungKey,
                        BestellNr = position.BestellNr,
                        BoxPlatzKey = position.BoxPlatzKey,
                        BoxPlatzName = position.BoxPlatzName,
                        Items = new List<BoxenFuellenItem>()
                    };
                    groups.Add(group);
                }
                group.MengePickwagen += position.MengePickwagen;
                group.MengeBox += position.MengeBox;

                var item = BoxenFuellenItem.FromBoxenFuellenPosition(position);
                group.Items.Add(item);
            }

            var boxGroupViewModels = new ObservableRangeCollection<BoxGroupViewModel>();
            // Groups that still have quantity on the cart come first, because false sorts before
            // true. Within each part, groups are ordered by BoxPlatzName using AlphanumComparator.
            foreach (var boxenFuellenGroup in groups.OrderBy(g => g.MengePickwagen <= 0).ThenBy(g => g.BoxPlatzName, new AlphanumComparator()))
            {
                var boxGroupViewModel = CreateViewModel<BoxGroupViewModel>(boxenFuellenGroup);
                boxGroupViewModels.Add(boxGroupViewModel);
            }
            // The whole collection is built first and then assigned once, so bindings see a single
            // replacement.
            BoxGroups = boxGroupViewModels;

            // Page totals span all groups, including those with nothing left on the cart.
            var mengePickwagen = groups.Sum(group => group.MengePickwagen);
            MengePickwagen = mengeFormatter.FormatMenge(mengePickwagen);

            var mengeBox = groups.Sum(group => group.MengeBox);
            MengeBox = mengeFormatter.FormatMenge(mengeBox);
        }

        /// <summary>
        /// Ignores null and items whose cart quantity is zero or less. Otherwise it prefills the
        /// article input from the item. The valid MHD/charge combinations are set before one is
        /// looked up for selection.
        /// </summary>
        private void SelectBoxItemViewModel(BoxItemViewModel boxItemViewModel)
        {
            if (boxItemViewModel == null)
            {
                return;
            }

            var item = boxItemViewModel.BoxenFuellenItem;

            if (item.MengePickwagen <= 0)
            {
                return;
            }

            var buchungArtikel = new WarenBuchungArtikelBoxenFuellen(item);
            buchungArtikel.ArtikelInfo.Menge = MengeForPosition(item.Position);

            ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikel);

            ArtikelEingabe.AdjustMengeAccordingToMode(item.MengePickwagen);

            SetMhdChargeCombinationsForArtikel(item);
            SelectMhdChargeCombinationForItem(item);
        }

        /// <summary>
        /// With IstScanInMehrereArtikel one scan can cover the whole cart quantity; otherwise it
        /// counts at most 1. Example: a cart quantity of 5 gives 1, 0.5 gives 0.5, and 0 gives 0.
        /// </summary>
        private double MengeForPosition(BoxenFuellenPosition position)
        {
            if (UserStateViewModel.UserState.Options.IstScanInMehrereArtikel)
            {
                return position.MengePickwagen;
            }
            else
            {
                return Math.Min(1, position.MengePickwagen);
            }
        }

        /// <summary>
        /// Confirmation is asked only when the option is on and MengenUtils flags the entered
        /// quantity; both paths end in ContinueWithBuchungArtikelWithBestaetigterMenge.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            if (UserStateViewModel.UserState.Options.IstPickenMobileBoxenFuellenBestaetigen &&
                MengenUtils.IsMengeBestaetigungspflichtig(buchungArtikel.ArtikelInfo.Menge))
            {
                ShowMengenBestaetigung(buchungArtikel);
            }
            else
            {
                ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
            }
        }

        /// <summary>
        /// Matches the entered article info to a box filling item, and broadcasts an error and
        /// stops when none matches. The new booking article comes from the found item but keeps the
        /// entered quantity. It is stored on BoxenFuellen before the box confirmation opens.
        /// </summary>
        private void ContinueWithBuchungArtikelWithBestaetigterMenge(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            var boxenFuellenItem = BoxenFuellen.FindBoxenFuellenItem(buchungArtikel.ArtikelInfo);

            if (boxenFuellenItem == null)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("FillBoxesViewModel_ArtikelEingabe_AuftragPos_not_found"));
                return;
            }

            var buchungArtikelBoxenFuellen = new WarenBuchungArtikelBoxenFuellen(boxenFuellenItem);
            buchungArtikelBoxenFuellen.ArtikelInfo.Menge = buchungArtikel.ArtikelInfo.Menge;

            BoxenFuellen.BoxenFuellenArtikelInfo = new BoxenFuellenArtikelInfo(buchungArtikelBoxenFuellen);

            ShowBoxenBestaetigung(buchungArtikelBoxenFuellen);
        }

        /// <summary>
        /// The article, focus and box broadcast are set before the panel becomes visible.
        /// </summary>
        private void ShowBoxenBestaetigung(WarenBuchungArtikelBoxenFuellen buchungArtikelBoxenFuellen)
        {
            BoxenBestaetigung.BuchungArtikel = buchungArtikelBoxenFuellen;
            BoxenBestaetigung.SetFocusToDesiredIdentifier();
            BoxenBestaetigung.BroadcastBox();
            BoxenBestaetigung.IsVisible = true;
        }

        private void HideBoxenBestaetigung()
        {
            BoxenBestaetigung.IsVisible = false;
        }

        /// <summary>
        /// Hides the panel before calling FuelleBoxFinished on the shared object.
        /// </summary>
        private void BoxenBestaetigung_OnBoxBestaetigt(WarenBuchungArtikelBoxenFuellen obj)
        {
            HideBoxenBestaetigung();

            BoxenFuellen.FuelleBoxFinished();
        }

        /// <summary>
        /// The quantity input appears only with IstScanInMehrereArtikel, offering List, Manual and
        /// Locked, starting at List; otherwise a single default mode is left.
        /// </summary>
        private void UpdateMengenEingabeVisibility()
        {
            var isVisible = UserStateViewModel.UserState.Options.IstScanInMehrereArtikel;
            ArtikelEingabe.MengenEingabeViewModel.IsMengenEingabeVisible = isVisible;
            if (isVisible)
            {
                ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(
                    MengenEingabeMode.List,
                    MengenEingabeMode.Manual,
                    MengenEingabeMode.Locked
                );
                ArtikelEingabe.MengenEingabeViewModel.CurrentMengenMode = MengenEingabeMode.List;
            }
            else
            {
                ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(default(MengenEingabeMode));
            }
        }

        /// <summary>
        /// Even after a failed or incomplete input, the combinations for the scanned article are
        /// offered.
        /// </summary>
        private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            SetMhdChargeCombinationsForArtikel(artikel);
        }

        /// <summary>
        /// Only MHD or charge articles get combinations, taken from positions of the same article
        /// key that still have cart quantity. An entry is skipped when an earlier one is Equal and
        /// has the same quantity per MengenUtils. Example: with the option off, two positions with
        /// equal charge and MHD and cart quantities 3 and 4 both yield quantity 1, so one entry
        /// remains.
        /// </summary>
        private void SetMhdChargeCombinationsForArtikel(Artikel artikel)
        {
            if (!(artikel.IsMhdArtikel || artikel.IsChargeArtikel))
            {
                return;
            }

            var positions = BoxenFuellen.BoxenFuellenDaten.Positionen
                .Where(p => p.MengePickwagen > 0 && p.Artikel.Key == artikel.Key);

            var validChargeMhdCombinations = new List<ArtikelAufWarenLagerPlatzItem>();

            foreach (var position in positions)
            {
                var validChargeMhdCombinationItem = new ArtikelAufWarenLagerPlatzItem
                {
                    MengeAktuell = MengeForPosition(position),
                    ChargeNummer = position.Charge,
                    Mhd = position.Mhd
                };

                var addCombinationToValidCombinations = true;
                foreach (var chargeMhdCombination in validChargeMhdCombinations)
                {
                    if (chargeMhdCombination.Equals(validChargeMhdCombinationItem) &&
                        MengenUtils.IsMengeEqualTo(chargeMhdCombination.MengeAktuell, validChargeMhdCombinationItem.MengeAktuell))
                    {
                        addCombinationToValidCombinations = false;
                        break;
                    }
                }

                if (addCombinationToValidCombinations)
                {
                    validChargeMhdCombinations.Add(validChargeMhdCombinationItem);
                }
            }

            ArtikelEingabe.ValidMhdChargeCombinations = validChargeMhdCombinations;
        }

        /// <summary>
        /// Chooses the combination matching the item's quantity, charge and MHD; when none matches,
        /// the current selection is left as it is.
        /// </summary>
        private void SelectMhdChargeCombinationForItem(BoxenFuellenItem item)
        {
            if (!(item.IsMhdArtikel || item.IsChargeArtikel))
            {
                return;
            }

            var selectedCombination = ArtikelEingabe.ValidMhdChargeCombinationViewModels
                .FirstOrDefault(c =>
                    c.DefinedModel != null &&
                    MengenUtils.IsMengeEqualTo(c.DefinedModel.MengeAktuell, MengeForPosition(item.Position)) &&
                    c.DefinedModel.ChargeNummer == item.Charge &&
                    c.DefinedModel.Mhd.Equals(item.Mhd));

            if (selectedCombination == null)
            {
                return;
            }

            ArtikelEingabe.SelectedMhdChargeCombination = selectedCombination;
        }

        /// <summary>
        /// Only hides the panel; nothing on BoxenFuellen is changed here.
        /// </summary>
        private void BoxenBestaetigung_OnCancelled()
        {
            HideBoxenBestaetigung();
        }

        /// <summary>
        /// The article, focus and quantity broadcast are set before the panel becomes visible.
        /// </summary>
        private void ShowMengenBestaetigung(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            MengenBestaetigung.BuchungArtikel = buchungArtikel;
            MengenBestaetigung.SetFocusToDesiredIdentifier();
            MengenBestaetigung.BroadcastMenge();
            MengenBestaetigung.IsVisible = true;
        }

        private void HideMengenBestaetigung()
        {
            MengenBestaetigung.IsVisible = false;
        }

        /// <summary>
        /// After confirmation the flow continues exactly as it does for an unconfirmed quantity.
        /// </summary>
        private void MengenBestaetigung_OnMengeBestaetigt(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            HideMengenBestaetigung();

            ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
        }

        /// <summary>
        /// Only hides the panel; the input keeps its values.
        /// </summary>
        private void MengenBestaetigung_OnCancelled()
        {
            HideMengenBestaetigung();
        }
    }
}
