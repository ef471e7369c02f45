/*
 * Runs the replenishment flow on top of the inherited collective relocation flow. The user picks a
 * list type, the controller loads the replenishment article list with sorting taken from the
 * settings, then a transfer place is selected and articles are moved onto it and from it onto
 * target places. UmgelagerteMenge keeps a running balance of the quantity on the transfer place:
 * it starts at the place's total, grows with each booking onto it and shrinks with each booking to
 * a target, and together with the current article it decides whether the flow returns to the
 * article page or the list-type page. The article page's mode, Frei or Konfiguriert, chooses
 * between base handling of source places and reloading the list from the current article's place.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Nachschub;

namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    public class NachschubController : SammelUmlagerungController
    {
        private const string ProgressDialogId = "NachschubController";
        /// <summary>
        /// Quantities whose absolute value is below this count as zero in the balance checks.
        /// </summary>
        internal const double MengeTolerance = 1e-6;

        private readonly IGetAllArtikelAufNachschublisteServiceRequest allArtikelAufNachschublisteServiceRequest;
        private readonly ISettingsData settingsData;
        private Nachschub currentNachschub;
        private Guid nachschubTypePageId;
        /// <summary>
        /// Current article page view model; null before the first article page and right after a
        /// new list type is chosen, so mode checks through ?. then match neither mode.
        /// </summary>
        private SelectNachschubModeViewModel selectArtikel;

        public NachschubController
        (
            IDomainModelFactory domainModelFactory,
            IViewModelFactory viewModelFactory,
            INavigationService navigationService,
            IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            ITextToSpeechFormatter textToSpeechFormatter,
            IPopupService popupNavigationService,
            IGetAllArtikelAufNachschublisteServiceRequest allArtikelAufNachschublisteServiceRequest,
            ISettingsData settingsData
        ) : base(domainModelFactory,
                 viewModelFactory,
                 navigationService,
                 exceptionHandler,
                 localizationProvider,
                 textBroadcastService,
                 authorizationDomain,
                 alertService,
                 progressService,
                 textToSpeechFormatter,
                 popupNavigationService)
        {
            this.allArtikelAufNachschublisteServiceRequest = allArtikelAufNachschublisteServiceRequest ??
                                                             throw new ArgumentNullException(nameof(allArtikelAufNachschublisteServiceRequest));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }

        /// <summary>
        /// Also assigns CurrentSammelUmlagerung, so the inherited flow and this class work on the
        /// same domain object.
        /// </summary>
        public Nachschub CurrentNachschub
        {
            get => currentNachschub;
            private set
            {
                currentNachschub = value;
                CurrentSammelUmlagerung = value;
            }
        }

        #region [ Base Overrides ]

        protected override void NavigateToStart()
        {
            NavigateToSelectNachschubtype(true);
        }

        protected override void CreateDomainModel()
        {
            CurrentNachschub = DomainModelFactory.CreateDomainModel<Nachschub>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentNachschub = null;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            CurrentNachschub.OnNachschubTypeSelected += OnNachschubTypeSelected;
            CurrentNachschub.OnCurrendArtikelChanged += OnCurrendArtikelChanged;
            CurrentNachschub.OnOverviewRequested += OnOverviewRequested;
            allArtikelAufNachschublisteServiceRequest.OnSucceeded += AllArtikelAufNachschublisteServiceRequestOnOnSucceeded;
            allArtikelAufNachschublisteServiceRequest.OnThrewException += AllArtikelAufNachschublisteServiceRequestOnOnThrewException;
        }

        protected override void UnRegisterEvents()
        {
            base.UnRegisterEvents();
            CurrentNachschub.OnNachschubTypeSelected -= OnNachschubTypeSelected;
            CurrentNachschub.OnCurrendArtikelChanged -= OnCurrendArtikelChanged;
            CurrentNachschub.OnOverviewRequested -= OnOverviewRequested;
            allArtikelAufNachschublisteServiceRequest.OnSucceeded -= AllArtikelAufNachschublisteServiceRequestOnOnSucceeded;
            allArtikelAufNachschublisteServiceRequest.OnThrewException -= AllArtikelAufNachschublisteServiceRequestOnOnThrewException;
        }

        /// <summary>
        /// Starts the balance from what is already on the chosen transfer place, e.g. 4 units there
        /// give UmgelagerteMenge 4 before any booking. Without a current article the list counts as
        /// empty and NachschublisteEmpty runs with an error message.
        /// </summary>
        protected override void CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected()
        {
            CurrentNachschub.UmgelagerteMenge = CurrentNachschub.UmlagerungsPlatz.MengeGesamt;
            if (CurrentNachschub.CurrendArtikel != null)
            {
                NavigateToSelectArtikel();
                return;
            }

            NachschublisteEmpty(LocalizationProvider.Localize("Nachschub_ArtikelListEmpty"));
        }

        protected override void CurrentSammelUmlagerung_OnQuellPlatzSelected()
        {
            // The base source-place handling is used only in Frei mode; in Konfiguriert mode, or
            // with no article page, the selection is ignored here.
            if (selectArtikel?.Mode == NachschubSelectArtikelMode.Frei)
            {
                base.CurrentSammelUmlagerung_OnQuellPlatzSelected();
            }
        }

        protected override void OnUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            // Without a source place the booking result is ignored and the base handler is skipped
            // as well.
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
            {
                return;
            }

            // In Konfiguriert mode the list is reloaded starting at the current article's place,
            // before the result check below, so CurrendArtikel must be non-null here; the success
            // handler then replaces the list without navigating, since a transfer place is already
            // set.
            if (selectArtikel?.Mode == NachschubSelectArtikelMode.Konfiguriert)
            {
                allArtikelAufNachschublisteServiceRequest.StartPlatz = CurrentNachschub.CurrendArtikel.WarenLagerPlatzKey;
                allArtikelAufNachschublisteServiceRequest.Refresh();
            }

            EinlagerungResult buchResult = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.UmlagerungServiceRequest?.Result;
            if (buchResult == null)
            {
                return;
            }

            // Example: balance 4 plus 6 units booked onto the transfer place gives 10; the target
            // command is then told to re-query CanExecute because the balance changed.
            CurrentNachschub.UmgelagerteMenge += buchResult.ErfolgreichGebuchteMenge;
            selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();
            base.OnUmlagerungAufUmlagerungsPlatzSucceeded();
        }

        protected override void OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
            {
                return;
            }

            var buchResult = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.PlatzUmlagerungServiceRequest?.Result;

            if (buchResult == null)
            {
                return;
            }

            // Same bookkeeping for a place-to-place transfer, whose result reports Menge instead
            // of ErfolgreichGebuchteMenge.
            CurrentNachschub.UmgelagerteMenge += buchResult.Menge;
            selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();
            base.OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded();
        }

        protected override void OnUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
            {
                return;
            }

            EinlagerungResult buchResult = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (buchResult == null)
            {
                return;
            }

            // Example: balance 10 minus 10 units booked onto a target gives 0; with no current
            // article left, the check below changes the return page.
            CurrentNachschub.UmgelagerteMenge -= buchResult.ErfolgreichGebuchteMenge;
            selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();
            // Once the total reaches zero (compared against a small tolerance because it is a double
            // sum) and no article is left, the source-selection page id is pointed at the
            // list-type page, so the base flow returns there instead of to article selection.
            if (Math.Abs(currentNachschub.UmgelagerteMenge) < MengeTolerance && CurrentNachschub.CurrendArtikel == null)
            {
                SelectQuellLagerPageId = nachschubTypePageId;
            }

            base.OnUmlagerungAufZielPlatzSucceeded();
        }

        protected override void OnPlatzUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
            {
                return;
            }

            var buchResult = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.PlatzUmlagerungServiceRequest?.Result;
            if (buchResult == null)
            {
                return;
            }

            CurrentNachschub.UmgelagerteMenge -= buchResult.Menge;
            selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();

            // Same zero check as for the single booking, applied to the place-to-place result.
            if (Math.Abs(currentNachschub.UmgelagerteMenge) < MengeTolerance && CurrentNachschub.CurrendArtikel == null)
            {
                SelectQuellLagerPageId = nachschubTypePageId;
            }

            base.OnPlatzUmlagerungAufZielPlatzSucceeded();
        }

        #endregion

        #region [ Events ]

        private void AllArtikelAufNachschublisteServiceRequestOnOnSucceeded()
        {
            // The first load after choosing a list type has no transfer place yet, so skipped
            // articles are cleared and the transfer place page is opened; later reloads stay on
            // the current page.
            if (CurrentNachschub.UmlagerungsPlatz == null)
            {
                CurrentNachschub.ClearSkippedArtikel();
                NavigateToSelectUmlagerungsPlatz(false);
            }

            ProgressService.Dismiss(ProgressDialogId);
            // SetNextArtikel runs only after the new list has been assigned.
            CurrentNachschub.Nachschubliste = allArtikelAufNachschublisteServiceRequest.ResultList;
            CurrentNachschub.SetNextArtikel();
        }

        private void AllArtikelAufNachschublisteServiceRequestOnOnThrewException(Exception exception)
        {
            ProgressService.Dismiss(ProgressDialogId);
            // Only the exact NotFoundException type counts as an empty result: the current list
            // stays and the next article is taken from it; derived types and every other exception
            // go to the handler.
            if (exception.GetType() == typeof(Data.Exceptions.NotFoundException))
            {
                currentNachschub.SetNextArtikel();
                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        private void NachschublisteEmpty(string message, TextBroadcastType broadcastType = TextBroadcastType.Error)
        {
            // If the target command can run, it is executed so the user continues to a target
            // place; otherwise the flow returns to the list-type page. The message is broadcast in
            // both cases.
            if (selectArtikel?.ZielplatzCommand != null &&
                selectArtikel.ZielplatzCommand.CanExecute(null))
            {
                selectArtikel.ZielplatzCommand.Execute(null);
            }
            else
            {
                NavigateToSelectNachschubtype(false);
            }

            TextBroadcastService.Broadcast(broadcastType, message);
        }

        private void OnNachschubTypeSelected()
        {
            // Dropping the article page reference before the load keeps mode checks from acting on
            // the previous list's page.
            selectArtikel = null;
            ProgressService.Show(ProgressDialogId);
            allArtikelAufNachschublisteServiceRequest.Type = CurrentNachschub.SelectedNachschublisteType.Type;
            // StartPlatz 0 loads the list from its beginning, unlike the reload after a booking,
            // which starts at the current article's place.
            allArtikelAufNachschublisteServiceRequest.StartPlatz = 0;
            allArtikelAufNachschublisteServiceRequest.Sortierung = settingsData.NachschubSortierung;
            allArtikelAufNachschublisteServiceRequest.Direction = settingsData.NachschubSortierungReihenfolge;
            allArtikelAufNachschublisteServiceRequest.FiFo = settingsData.NachschubPlatzSortEinlagerungsdatumEnabled;
            allArtikelAufNachschublisteServiceRequest.Refresh();
        }

        private void OnCurrendArtikelChanged()
        {
            // A new current article refreshes the values on the open article page; null means the
            // list is done, which is reported as success.
            if (CurrentNachschub.CurrendArtikel != null)
            {
                selectArtikel?.PickArtikelSubViewModel?.UpdateArtikelDatenValues();
                return;
            }

            NachschublisteEmpty(LocalizationProvider.Localize("Nachschub_ArtikelListDone"), TextBroadcastType.Success);
        }

        private void OnOverviewRequested()
        {
            NavigateToOverview();
        }

        #endregion

        #region [ Navigation ]

        private void NavigateToSelectNachschubtype(bool replaceRoot)
        {
            // Reuses the existing type page unless replaceRoot is true; if GoBackTo fails, the new
            // page still replaces the root because NavigateTo is called with true.
            if (!replaceRoot && NavigationService.GoBackTo(nachschubTypePageId))
            {
                return;
            }

            var viewModel = ViewModelFactory.CreateViewModel<SelectNachschubTypeViewModel>(CurrentNachschub);
            nachschubTypePageId = NavigateTo("Nachschub.SelectNachschubtype", viewModel, true);
        }

        private void NavigateToSelectArtikel()
        {
            selectArtikel = null;
            selectArtikel = ViewModelFactory.CreateViewModel<SelectNachschubModeViewModel>(CurrentNachschub);
            // The page id is stored in the inherited SelectQuellLagerPageId, so the base flow
            // returns to this article page after a transfer, unless the zero-balance check has
            // pointed it at the type page.
            SelectQuellLagerPageId = NavigateTo("Nachschub.SelectArtikel", selectArtikel);
        }

        private void NavigateToOverview()
        {
            // The overview gets a new view model on each request and is pushed without keeping its
            // page id.
            var viewModel = ViewModelFactory.CreateViewModel<OverviewModel>(CurrentNachschub);
            NavigateTo("Nachschub.Overview", viewModel);
        }

        #endregion
    }
}
