/*
 * Drives the screen on which one picklist position is picked. It copies the current position from
 * the pick domain into display properties and passes scanner input to either the article entry or
 * the quantity confirmation sub-view. A finished entry becomes a PickArtikelInfo on the domain.
 * From there it either completes the position or runs a short-quantity chain of two action sheets,
 * Mindermenge and then Fehlmenge, and each sheet is skipped when the user lacks the matching
 * right. Handlers are attached in OnAppearing and detached in OnDisappearing, so changes to the
 * domain's PickDaten refresh the screen only while it is shown. Derived classes supply the two
 * right keys and any extra workflow object ids, and they may set the Boxen button and command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    /// <summary>
    /// Also serves as the ILoadedArtikelContainer of both article entries, so scanned numbers are
    /// resolved against the current position instead of a lookup elsewhere.
    /// </summary>
    public abstract class PickArtikelViewModel : ExecuteWorkflowsPage, IPickArtikelViewModel, ILoadedArtikelContainer<Artikel>
    {
        private readonly IMengeFormatter mengeFormatter;
        /// <summary>
        /// Right checked in Mindermenge: only users who hold it get the Ausbuchen option.
        /// </summary>
        private readonly MobileRechtKey ausbuchenBerechtigung;
        /// <summary>
        /// Right checked in Fehlmenge: users without it never see the reservation sheet and always
        /// get NeuReservieren.
        /// </summary>
        private readonly MobileRechtKey nichtReservierenBerechtigung;
        private readonly IApplicationController applicationController;

        private string lagerPlatz;
        private string artikelBarcode;
        private string artikelNummer;
        private string artikelName;
        private string menge;
        private string progressText;
        private bool isMengeBestaetigungspflichtig;

        /// <summary>
        /// The subclass ids are extended by GetWorkflowObjectIds before the base constructor runs,
        /// so GetCurrentObjekt can always resolve Artikel, Picklist and Positionen.
        /// </summary>
        protected PickArtikelViewModel(
            IPageViewModelParams parameters,
            IPickDomain pickDomain,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            MobileRechtKey ausbuchenBerechtigung,
            MobileRechtKey nichtReservierenBerechtigung,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest,
            params WorkflowObjectId[] workflowObjectIds)
            : base(parameters, getWorkflowsServiceRequest, GetWorkflowObjectIds(workflowObjectIds))
        {
            PickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this.ausbuchenBerechtigung = ausbuchenBerechtigung;
            this.nichtReservierenBerechtigung = nichtReservierenBerechtigung;

            ArtikelEingabe = CreateSubViewModel<StandardArtikelEingabeViewModel>();
            // The confirmation's embedded entry gets the same configuration below, so both entries
            // search this view's loaded articles and offer the same quantity modes.
            ConfigureArtikelEingabe(ArtikelEingabe);

            MengenBestaetigung = CreateSubViewModel<MengenBestaetigungViewModel>();
            // Starts hidden; only ShowMengenBestaetigung makes it visible, and a new position,
            // appearing, cancel or confirmation hide it again.
            MengenBestaetigung.IsVisible = false;
            ConfigureArtikelEingabe(MengenBestaetigung.ArtikelEingabe);

            ArtikelImageViewModel = CreateSubViewModel<ArtikelImageViewModel>();
            ArtikelImageViewModel.ShowArtikelImageAsDetail = true;

            PickDetailListViewModel = CreateSubViewModel<PickDetailListViewModel>();
            AdditionalInfoViews = new ObservableRangeCollection<BaseViewModel>
            {
                ArtikelImageViewModel,
                PickDetailListViewModel
            };

            EmptyButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Empty_Button_Title");
            SkipButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Skip_Button_Title");
            OverviewButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Overview_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Boxen_Button_Title");

            // PickDaten may still be null here, in which case a null key is passed to the title
            // text; OnAppearing builds the title again.
            UpdateTitle();

            EmptyCommand = CreateCommand(Empty, "EmptyCommand");
            SkipCommand = CreateCommand(Skip, "SkipCommand");
            // The overview request is forwarded straight to the domain without any local state
            // change.
            OverviewCommand = CreateCommand(PickDomain.OverviewRequested, "OverviewCommand");
            ArtikelInfoCommand = CreateCommand(ExecuteArtikelInfoCommand, "ArtikelInfoCommand");
            LagerPlatzInfoCommand = CreateCommand(ShowLagerPlatzInformationen, "LagerPlatzInfoCommand");

            EmptyButtonVisible = true;

            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public ObservableRangeCollection<BaseViewModel> AdditionalInfoViews { get; }

        public ArtikelImageViewModel ArtikelImageViewModel { get; set; }

        public PickDetailListViewModel PickDetailListViewModel { get; set; }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        public IArtikelEingabeViewModel ArtikelEingabeViewModel => ArtikelEingabe;

        public MengenBestaetigungViewModel MengenBestaetigung { get; }

        public string LagerPlatz
        {
            get => lagerPlatz;
            private set => Set(ref lagerPlatz, value);
        }

        public IPickDomain PickDomain { get; }

        public string ArtikelBarcode
        {
            get => artikelBarcode;
            private set => Set(ref artikelBarcode, value);
        }

        public string ArtikelNummer
        {
            get => artikelNummer;
            private set => Set(ref artikelNummer, value);
        }

        public string ArtikelName
        {
            get => artikelName;
            private set => Set(ref artikelName, value);
        }

        public string Menge
        {
            get => menge;
            private set => Set(ref menge, value);
        }

        public bool IsMengeBestaetigungspflichtig
        {
            get => isMengeBestaetigungspflichtig;
            private set => Set(ref isMengeBestaetigungspflichtig, value);
        }

        public string EmptyButtonTitle { get; }

        public string SkipButtonTitle { get; }

        public string OverviewButtonTitle { get; }

        public string BoxenButtonTitle { get; }

        public bool IsBoxenButtonVisible { get; protected set; }

        public bool EmptyButtonVisible { get; set; }

        public RelayCommand EmptyCommand { get; }

        public RelayCommand SkipCommand { get; }

        public RelayCommand OverviewCommand { get; }

        public RelayCommand BoxenCommand { get; protected set; }

        public RelayCommand ArtikelInfoCommand { get; }

        public RelayCommand LagerPlatzInfoCommand { get; }

        public string ProgressText
        {
            get => progressText;
            private set => Set(ref progressText, value);
        }

        /// <summary>
        /// Returns one copy of the current position's article for each distinct factor among the
        /// storage entries whose number matches case-insensitively. For entries "A1" with factors
        /// 1, 6 and 6, the result holds two articles with factors 1 and 6. The list is empty when
        /// the number is null, there is no position, or no entry matches.
        /// </summary>
        public List<Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var matchingArtikelList = new List<Artikel>();

            if (artikelNummer == null)
            {
                return matchingArtikelList;
            }

            var pickPos = PickDomain.PickDaten?.PicklistenPos;
            if (pickPos == null)
            {
                return matchingArtikelList;
            }

            var matchingArtikelInSpeicher = pickPos.ArtikelSpeicherList
                .Where(speicher => speicher.Nummer.ToLower() == artikelNummer.ToLower());

            foreach (var speicher in matchingArtikelInSpeicher)
            {
                // Every entry is a copy of the same position article and shares its key, so in
                // practice only the factor decides whether an entry is a duplicate.
                var speicherFaktorAlreadyExists = matchingArtikelList
                    .Any(a => a.Key == pickPos.Artikel.Key && a.Faktor.IsMengeEqualTo(speicher.Faktor));

                if (speicherFaktorAlreadyExists)
                {
                    continue;
                }

                // Each factor gets its own copy of the article, so every list entry keeps the
                // factor of its storage entry.
                var artikel = new Artikel();
                artikel.AssignValuesFrom(pickPos.Artikel);
                artikel.Faktor = speicher.Faktor;
                matchingArtikelList.Add(artikel);
            }

            return matchingArtikelList;
        }

        /// <summary>
        /// While the confirmation is visible, focus queries go to it instead of this page.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            return MengenBestaetigung.IsVisible ? MengenBestaetigung.GetCurrentFocusIdentifier() : base.GetCurrentFocusIdentifier();
        }

        public override bool SetFocusToDesiredIdentifier()
        {
            // Falls back to the page's own focus when the confirmation is hidden or could not
            // place the focus.
            return MengenBestaetigung.IsVisible && MengenBestaetigung.SetFocusToDesiredIdentifier() || base.SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Values are refreshed and the confirmation is hidden before the handlers are attached, so
        /// the refresh does not trigger a handler. Each attach here relies on the matching detach
        /// in OnDisappearing to avoid handlers running twice.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            UpdateTitle();
            UpdatePickDatenValues();
            HideMengenBestaetigung();
            PickDomain.PropertyChanged += PickDomain_PropertyChanged;
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            MengenBestaetigung.OnCancelled += MengenBestaetigung_OnCancelled;
            MengenBestaetigung.OnMengeBestaetigt += MengenBestaetigung_OnMengeBestaetigt;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            PickDomain.PropertyChanged -= PickDomain_PropertyChanged;
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            MengenBestaetigung.OnCancelled -= MengenBestaetigung_OnCancelled;
            MengenBestaetigung.OnMengeBestaetigt -= MengenBestaetigung_OnMengeBestaetigt;
        }

        /// <summary>
        /// Scanner input goes to whichever entry is on screen, so a scan during confirmation does
        /// not change the main article entry.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            if (MengenBestaetigung.IsVisible)
            {
                MengenBestaetigung.HandleBluetoothInput(input);
            }
            else
            {
                ArtikelEingabe.HandleBluetoothInput(input);
            }
        }

        /// <summary>
        /// Picklist has no object of its own; its key is wrapped in a KeyObject and is 0 when no
        /// pick data is loaded. Ids not added by this class return null.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            switch (workflowObjectId)
            {
                case WorkflowObjectId.Artikel:
                    return PickDomain?.PickDaten?.PicklistenPos.Artikel;

                case WorkflowObjectId.Picklist:
                    return new KeyObject(PickDomain?.PickDaten?.PicklisteKey ?? 0);

                case WorkflowObjectId.Positionen:
                    return PickDomain?.PickDaten?.PicklistenPos;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Appends the three ids this class resolves after the caller's ids. For example, [X]
        /// becomes [X, Artikel, Picklist, Positionen], and an empty array becomes just those three.
        /// </summary>
        private static WorkflowObjectId[] GetWorkflowObjectIds(WorkflowObjectId[] newWorkflowObjectIds)
        {
            var count = newWorkflowObjectIds.Length;
            var allWorkflowObjectIds = new WorkflowObjectId[count + 3];
            newWorkflowObjectIds.CopyTo(allWorkflowObjectIds, 0);

            allWorkflowObjectIds[count] = WorkflowObjectId.Artikel;
            count++;
            allWorkflowObjectIds[count] = WorkflowObjectId.Picklist;
            count++;
            allWorkflowObjectIds[count] = WorkflowObjectId.Positionen;

            return allWorkflowObjectIds;
        }

        private void UpdateTitle()
        {
            Title = LocalizationProvider.Localize(
                "Kommissionierung_PickArtikel_Title",
                PickDomain.PickDaten?.PicklisteKey);
        }

        /// <summary>
        /// Runs when the article entry completes. A null booking is treated like the Empty button,
        /// meaning nothing was picked.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            var position = PickDomain?.PickDaten?.PicklistenPos;
            if (position == null)
            {
                return;
            }

            if (buchungArtikel == null)
            {
                Empty();
                return;
            }

            // A quantity above the open pick quantity is rejected with an error broadcast, and no
            // PickArtikelInfo is stored. With PickMenge 5, an entry of 7 stops here.
            if (buchungArtikel.ArtikelInfo.Menge > position.PickMenge)
            {
                var errorMessage = LocalizationProvider.Localize("Kommissionierung_Menge_Gt_PickMenge");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                return;
            }

            // Stored before any confirmation so that Mindermenge and the later handling steps find
            // the booked quantity on the domain.
            PickDomain.PickArtikelInfo = new PickArtikelInfo(position.Key, buchungArtikel);
            if (UserStateViewModel.UserState.Options.IstPickenMobileMengeBestaetigen && buchungArtikel.ArtikelInfo.Menge.IsMengeBestaetigungspflichtig())
            {
                ShowMengenBestaetigung(buchungArtikel);
            }
            else
            {
                ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
            }
        }

        /// <summary>
        /// Decides between completion and short-quantity handling once the quantity is final,
        /// either entered directly or confirmed.
        /// </summary>
        private void ContinueWithBuchungArtikelWithBestaetigterMenge(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            if (PickDomain == null)
            {
                return;
            }

            // When there is no position, the lifted comparison is false and only the zero check
            // below can lead to Mindermenge.
            var isMengeAusgewaehltAndLessThanPickMenge = buchungArtikel.ArtikelInfo.Menge < PickDomain.PickDaten?.PicklistenPos?.PickMenge
                                                         && ArtikelEingabe.MengenEingabeViewModel.CurrentMengenMode == MengenEingabeMode.List;

            // With PickMenge 10, a list selection of 8 leads to Mindermenge, but a manual entry of
            // 8 finishes directly. A quantity of 0, below the 0.00001 tolerance, leads to
            // Mindermenge in either mode.
            if (isMengeAusgewaehltAndLessThanPickMenge || buchungArtikel.ArtikelInfo.Menge < 0.00001)
            {
                Mindermenge();
            }
            else
            {
                PickDomain.PickArtikelFinished();
            }
        }

        /// <summary>
        /// The booking is assigned first so that focus and the broadcast quantity refer to it; the
        /// view becomes visible last.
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
        /// After confirmation the same decision as for an unconfirmed entry follows, using the
        /// booking returned by the confirmation.
        /// </summary>
        private void MengenBestaetigung_OnMengeBestaetigt(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            HideMengenBestaetigung();
            ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
        }

        /// <summary>
        /// Cancelling only hides the view; the PickArtikelInfo set earlier stays on the domain
        /// until the next entry or position replaces it.
        /// </summary>
        private void MengenBestaetigung_OnCancelled()
        {
            HideMengenBestaetigung();
        }

        /// <summary>
        /// Only a replaced PickDaten matters: the screen shows the new position, drops any open
        /// confirmation and moves the focus back to its target.
        /// </summary>
        private void PickDomain_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(IPickDomain.PickDaten)))
            {
                UpdatePickDatenValues();
                HideMengenBestaetigung();
                SetFocusToDesiredIdentifier();
            }
        }

        /// <summary>
        /// Returns without clearing anything when there is no article, so values from the previous
        /// position stay on screen.
        /// </summary>
        private void UpdatePickDatenValues()
        {
            var pickDaten = PickDomain.PickDaten;
            var pickPos = pickDaten?.PicklistenPos;
            var artikel = pickPos?.Artikel;

            if (artikel == null)
            {
                return;
            }

            LagerPlatz = pickPos?.WarenLagerPlatzName;
            ArtikelBarcode = artikel?.Barcode;
            ArtikelNummer = artikel?.Nummer;
            ArtikelName = artikel?.Name;
            // The progress text is built from the picked and total quantities of the whole
            // picklist, not of this position.
            ProgressText = LocalizationProvider
                .Localize("Kommissionierung_Progress_Text", pickDaten.PicklistenPickedMenge, pickDaten.PicklistenMenge);
            // The entry is reset before the new required quantity and flags are set, so none of
            // them are lost by the reset.
            ArtikelEingabe.Reset();

            var pickMenge = pickPos.PickMenge;
            Menge = mengeFormatter.FormatMenge(pickMenge);
            // Set from the open quantity, so the display can flag quantities that will need
            // confirmation before anything is entered.
            IsMengeBestaetigungspflichtig = pickMenge.IsMengeBestaetigungspflichtig();

            ArtikelEingabe.MengenEingabeViewModel.HandleMengenSelection(pickMenge);
            ArtikelEingabe.GeforderteMenge = pickMenge;

            // With the no-scan option the article number is prefilled, so no scan is needed;
            // otherwise it is cleared and must be scanned.
            var requiresExtraArtikelNummerInput = UserStateViewModel.UserState.Options.IstPickenMobileOhneScan;
            ArtikelEingabe.ArtikelNummer = requiresExtraArtikelNummerInput ? artikel.Nummer : null;
            ArtikelEingabe.RequiresMhdInput = pickPos?.IsMhdPflicht ?? false;
            ArtikelEingabe.RequiresChargeInput = pickPos?.IsChargenPflicht ?? false;
            ArtikelEingabe.ValidMhdChargeCombinations = pickDaten?.ValidMhdChargeCombinations;
            ArtikelImageViewModel.Artikel = artikel;
            PickDetailListViewModel.PickDaten = pickDaten;

            // The ready sound plays after every refresh that found an article, including the first
            // one on appearing.
            SoundPlayService.PlaySound(SoundPlaySound.Ready);
        }

        /// <summary>
        /// List mode is the start mode, and MinMenge 0 allows a zero entry, which leads into
        /// short-quantity handling. Combinations stay when the article number changes because they
        /// come from the pick data, not from the entered article.
        /// </summary>
        private void ConfigureArtikelEingabe(StandardArtikelEingabeViewModel artikelEingabe)
        {
            artikelEingabe.MengenEingabeViewModel.CurrentMengenMode = MengenEingabeMode.List;
            artikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(new[]
            {
                MengenEingabeMode.List,
                MengenEingabeMode.Manual
            });
            artikelEingabe.LoadedArtikelContainer = this;
            artikelEingabe.DoCheckForMhdLizenz = false;
            artikelEingabe.MengenEingabeViewModel.MinMenge = 0;
            artikelEingabe.ResetValidMhdChargeCombinationsWhenArtikelNummerChanged = false;
        }

        /// <summary>
        /// Records the position with no booked quantity and asks how to handle the missing amount.
        /// </summary>
        private void Empty()
        {
            var pickPos = PickDomain.PickDaten.PicklistenPos;
            PickDomain.PickArtikelInfo = new PickArtikelInfo(pickPos.Key, pickPos.Artikel);
            Mindermenge();
        }

        /// <summary>
        /// When the user has no Ausbuchen right and no alternative stock exists, the choice is
        /// fixed to NichtAusbuchen and no sheet is shown. Alternative stock means more than one
        /// valid MHD/Charge combination and a booked quantity above 0. The cancel button carries no
        /// action, so the position stays open.
        /// </summary>
        private void Mindermenge()
        {
            var hasRightAusbuchen = UserStateViewModel.UserState.HasRight(ausbuchenBerechtigung);
            var isAlternativeBestandAvailable = ArtikelEingabe.ValidMhdChargeCombinations?.Count > 1 && PickDomain.PickArtikelInfo.Menge > 0;

            if (!hasRightAusbuchen && !isAlternativeBestandAvailable)
            {
                ContinueWithMindermengenHandling(PickArtikelMindermengenHandling.NichtAusbuchen);
                return;
            }

            var title = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Title");
            var cancel = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Cancel");

            var actionSheetButtons = new List<ActionSheetButton>();

            if (hasRightAusbuchen)
            {
                var ausbuchenAction = new ActionSheetButton(
                LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Ausbuchen"),
                () => ContinueWithMindermengenHandling(PickArtikelMindermengenHandling.Ausbuchen));
                actionSheetButtons.Add(ausbuchenAction);
            }

            var notAusbuchenAction = new ActionSheetButton(
                LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Nicht_Ausbuchen"),
                () => ContinueWithMindermengenHandling(PickArtikelMindermengenHandling.NichtAusbuchen));
            actionSheetButtons.Add(notAusbuchenAction);

            if (isAlternativeBestandAvailable)
            {
                // Choosing another MHD/Charge skips the Fehlmenge sheet and completes the position
                // right away with that handling.
                var anderesMhdChargeAction = new ActionSheetButton(
                    LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_AnderesMhdCharge"),
                    () => ContinueWithFehlmengenHandling(PickArtikelFehlmengenHandling.AnderesMhdCharge));
                actionSheetButtons.Add(anderesMhdChargeAction);
            }

            ActionSheetService.DisplayActionSheet(
                title,
                new ActionSheetButton(cancel),
                null,
                actionSheetButtons.ToArray());
        }

        /// <summary>
        /// The chosen Mindermenge handling is stored before the Fehlmenge step, so the domain
        /// receives both decisions when it finishes.
        /// </summary>
        private void ContinueWithMindermengenHandling(PickArtikelMindermengenHandling handling)
        {
            PickDomain.PickArtikelInfo.MindermengenHandling = handling;
            Fehlmenge();
        }

        /// <summary>
        /// The second step of the chain. As in Mindermenge, the cancel button leaves the position
        /// unfinished.
        /// </summary>
        private void Fehlmenge()
        {
            if (!UserStateViewModel.UserState.HasRight(nichtReservierenBerechtigung))
            {
                ContinueWithFehlmengenHandling(PickArtikelFehlmengenHandling.NeuReservieren);
                return;
            }

            var title = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Fehlmenge_Title");
            var cancel = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Fehlmenge_Cancel");

            var actionSheetButtons = new List<ActionSheetButton>();

            var reservierenAction = new ActionSheetButton(
                LocalizationProvider.Localize("Kommissionierung_PickArtikel_Fehlmenge_Neu_Reservieren"),
                () => ContinueWithFehlmengenHandling(PickArtikelFehlmengenHandling.NeuReservieren));
            actionSheetButtons.Add(reservierenAction);

            var notReservierenAction = new ActionSheetButton(
                LocalizationProvider.Localize("Kommissionierung_PickArtikel_Fehlmenge_Nicht_Reservieren"),
                () => ContinueWithFehlmengenHandling(PickArtikelFehlmengenHandling.NichtReservieren));
            actionSheetButtons.Add(notReservierenAction);

            ActionSheetService.DisplayActionSheet(
                title,
                new ActionSheetButton(cancel),
                null,
                actionSheetButtons.ToArray());
        }

        /// <summary>
        /// Every path through the short-quantity chain ends here with PickArtikelFinished.
        /// </summary>
        private void ContinueWithFehlmengenHandling(PickArtikelFehlmengenHandling handling)
        {
            PickDomain.PickArtikelInfo.FehlmengenHandling = handling;
            PickDomain.PickArtikelFinished();
        }

        /// <summary>
        /// Skipping records the position as Ueberspringen with no quantity and bypasses both action
        /// sheets.
        /// </summary>
        private void Skip()
        {
            var pickPos = PickDomain?.PickDaten?.PicklistenPos;
            if (pickPos == null)
            {
                return;
            }

            PickDomain.PickArtikelInfo = new PickArtikelInfo(pickPos.Key, pickPos.Artikel)
            {
                MindermengenHandling = PickArtikelMindermengenHandling.Ueberspringen
            };

            PickDomain.PickArtikelFinished();
        }

        /// <summary>
        /// Only the key and name of the position's storage place are known here, so a minimal
        /// WarenLagerPlatz is built from them.
        /// </summary>
        private void ShowLagerPlatzInformationen()
        {
            var pickPos = PickDomain.PickDaten.PicklistenPos;

            var lagerPlatz = new WarenLagerPlatz
            {
                Key = pickPos.WarenLagerPlatzKey,
                Name = pickPos.WarenLagerPlatzName
            };

            applicationController.ShowLagerPlatzInformationen(lagerPlatz);
        }

        private void ExecuteArtikelInfoCommand()
        {
            applicationController.ShowArtikelInformationen(PickDomain.PickDaten.PicklistenPos.Artikel);
        }
    }
}
