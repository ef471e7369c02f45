/*
 * Runs the screen flow for a collective relocation (SammelUmlagerung) on the mobile device. The
 * domain model raises selection and request events, and the controller answers each one by
 * creating a view model on the same SammelUmlagerung and navigating to the matching page. Bookings
 * run through service requests held by UmlagerungAufUmlagerungsPlatz, UmlagerungAufZielPlatz and
 * PlatzInLagerUmlagerungServiceRequest. Their refreshing state drives one shared progress dialog,
 * and their exceptions go to the exception handler. On success the controller broadcasts localized
 * text and speech, resets the domain state and goes back to a page id it stored when it opened
 * that page. Those pages must therefore have been opened before a success handler runs, and
 * RegisterEvents needs CurrentSammelUmlagerung to exist already.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// Subclasses can change the first page through NavigateToStart and can replace the protected
    /// virtual event handlers.
    /// </summary>
    public class SammelUmlagerungController : ProcessController
    {
        /// <summary>
        /// All booking requests use this one id, so each Show and Dismiss addresses the same
        /// progress dialog.
        /// </summary>
        private const string ProgressDialogId = "SammelUmlagerung_AufUmlagerungsPlatz_Buchung";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// Page id returned when the article selection for the Zielplatz was opened; a successful
        /// article booking to the Zielplatz goes back to it.
        /// </summary>
        private Guid selectArtikelForZielPlatzPageId;
        /// <summary>
        /// Kept so that its Reset can be called after a successful article booking, before the app
        /// goes back to its page.
        /// </summary>
        private SelectArtikelForZielPlatzViewModel selectArtikelForZielPlatzViewModel;
        /// <summary>
        /// Replaced each time the Umlagerungsplatz page is opened; held so that observers on its
        /// AllLagerPlatzServiceRequest can be attached and detached.
        /// </summary>
        private SelectUmlagerungsPlatzViewModel selectUmlagerungsPlatzViewModel;

        public SammelUmlagerungController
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
            IPopupService popupNavigationService)
            : base(
                domainModelFactory,
                viewModelFactory,
                navigationService,
                exceptionHandler,
                localizationProvider,
                textBroadcastService,
                authorizationDomain,
                alertService,
                progressService,
                popupNavigationService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        /// <summary>
        /// Domain model that every view model created here is bound to; it is created in
        /// CreateDomainModel and set back to null in DestroyDomainModel.
        /// </summary>
        public SammelUmlagerung CurrentSammelUmlagerung { get; protected set; }
        /// <summary>
        /// Page id of the Quellplatz selection, set in NavigateToSelectQuellLagerPlatz; until then
        /// it keeps the Guid default. Most success handlers return to this page.
        /// </summary>
        protected Guid SelectQuellLagerPageId { get; set; }

        public override void Start()
        {
            base.Start();
            // Navigation comes after the base start, so that the virtual NavigateToStart can use
            // whatever the base start prepares.
            NavigateToStart();
        }

        /// <summary>
        /// Default first page is the Umlagerungsplatz selection, which replaces the navigation
        /// root.
        /// </summary>
        protected virtual void NavigateToStart()
        {
            NavigateToSelectUmlagerungsPlatz();
        }

        protected override void CreateDomainModel()
        {
            CurrentSammelUmlagerung = DomainModelFactory.CreateDomainModel<SammelUmlagerung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentSammelUmlagerung = null;
        }

        /// <summary>
        /// Dereferences CurrentSammelUmlagerung and its sub-objects without null checks, so the
        /// domain model must already exist. Each += here has a matching -= in UnRegisterEvents; a
        /// handler added on one side only would keep firing after teardown or be attached twice.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentSammelUmlagerung.OnUmlagerungsPlatzSelected += CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected;
            CurrentSammelUmlagerung.OnQuellPlatzSelected += CurrentSammelUmlagerung_OnQuellPlatzSelected;
            CurrentSammelUmlagerung.OnZielPlatzRequested += CurrentSammelUmlagerung_OnZielPlatzRequested;
            CurrentSammelUmlagerung.OnAnderesLagerRequested += CurrentSammelUmlagerung_OnAnderesLagerRequested;
            CurrentSammelUmlagerung.OnArtikelAufUmlagerungsPlatzEmpty += CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty;

            var umlagerungAufUmlagerungsPlatz = CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz;
            // Every booking request feeds the same refreshing handler, so all bookings share the
            // single progress dialog.
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            // Exceptions go straight to the exception handler; no success path runs for a failed
            // request.
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungAufUmlagerungsPlatzSucceeded;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnSucceeded += OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded;


            // The Zielplatz part also reports the user's choice between single articles and a
            // complete place, and each choice leads to a different target page.
            var umlagerungAufZielPlatz = CurrentSammelUmlagerung.UmlagerungAufZielPlatz;
            umlagerungAufZielPlatz.OnArtikelSelected += OnUmlagerungAufZielPlatzArtikelSelected;
            umlagerungAufZielPlatz.OnKompletterPlatzSelected += OnUmlagerungAufZielPlatzKompletterPlatzSelected;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungAufZielPlatzSucceeded;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnSucceeded += OnPlatzUmlagerungAufZielPlatzSucceeded;
            // The booking of a whole place into another Lager sits directly on the domain model,
            // not on a sub-object.
            var platzInLagerUmlagerungServiceRequest = CurrentSammelUmlagerung.PlatzInLagerUmlagerungServiceRequest;
            platzInLagerUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            platzInLagerUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            platzInLagerUmlagerungServiceRequest.OnSucceeded += OnPlatzInLagerUmlagerungSucceeded;
        }
        
        protected override void UnRegisterEvents()
        {
            // Returns when the domain model is already destroyed, so teardown can run without a
            // model to unhook.
            if (CurrentSammelUmlagerung == null)
            {
                return;
            }

            CurrentSammelUmlagerung.OnUmlagerungsPlatzSelected -= CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected;
            CurrentSammelUmlagerung.OnQuellPlatzSelected -= CurrentSammelUmlagerung_OnQuellPlatzSelected;
            CurrentSammelUmlagerung.OnZielPlatzRequested -= CurrentSammelUmlagerung_OnZielPlatzRequested;
            CurrentSammelUmlagerung.OnAnderesLagerRequested -= CurrentSammelUmlagerung_OnAnderesLagerRequested;
            CurrentSammelUmlagerung.OnArtikelAufUmlagerungsPlatzEmpty -= CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty;
            
            var umlagerungAufUmlagerungsPlatz = CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungAufUmlagerungsPlatzSucceeded;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnSucceeded -= OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded;
            
            var umlagerungAufZielPlatz = CurrentSammelUmlagerung.UmlagerungAufZielPlatz;
            umlagerungAufZielPlatz.OnArtikelSelected -= OnUmlagerungAufZielPlatzArtikelSelected;
            umlagerungAufZielPlatz.OnKompletterPlatzSelected -= OnUmlagerungAufZielPlatzKompletterPlatzSelected;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungAufZielPlatzSucceeded;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnSucceeded -= OnPlatzUmlagerungAufZielPlatzSucceeded;
            var platzInLagerUmlagerungServiceRequest = CurrentSammelUmlagerung.PlatzInLagerUmlagerungServiceRequest;
            platzInLagerUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            platzInLagerUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            platzInLagerUmlagerungServiceRequest.OnSucceeded -= OnPlatzInLagerUmlagerungSucceeded;
            
            // Also detaches the Umlagerungsplatz lookup observers that are held on the view model
            // rather than on the domain model.
            RemoveObserversFromFindUmlagerungsPlatz();
        }

        protected virtual void CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected()
        {
            // First step of the chain: after the Umlagerungsplatz comes the source place.
            NavigateToSelectQuellLagerPlatz();
        }

        protected virtual void CurrentSammelUmlagerung_OnQuellPlatzSelected()
        {
            NavigateToSelectArtikelForUmlagerungsPlatz();
        }

        /// <summary>
        /// Success means the request returned a result whose FehlerBeiArtikelEingabe list has zero
        /// entries. For example, Count 0 broadcasts success, resets and returns to the Quellplatz
        /// page. Count 2 broadcasts an error naming 2 failed entries and stays on the current page.
        /// A null list also takes the error branch, because null == 0 is false.
        /// </summary>
        protected virtual void OnUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            SammelUmlagerung currentSammelUmlagerung = CurrentSammelUmlagerung;
            IUmlagerungAufUmlagerungsPlatz umlagerungAufUmlagerungsPlatz = currentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz;
            
            // Returns quietly when the model is gone or no source place is set.
            if (umlagerungAufUmlagerungsPlatz?.QuellLagerPlatz == null)
            {
                return;
            }

            var result = umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                BroadcastUmlagerungAufUmlagerungsPlatzSuccess();
                currentSammelUmlagerung.ResetAfterUmlagerungAufUmlagerungsPlatz();
                // Going back to the Quellplatz page lets the next source place be chosen for the
                // same Umlagerungsplatz.
                NavigationService.GoBackTo(SelectQuellLagerPageId);
            }
            else
            {
                BroadcastUmlagerungAufUmlagerungsPlatzError();
            }
        }

        /// <summary>
        /// A complete-place booking has no per-article errors to inspect, so any success counts;
        /// the Quellplatz guard matches the article variant.
        /// </summary>
        protected virtual void OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
            {
                return;
            }
            
            BroadcastUmlagerungAufUmlagerungsPlatzSuccessForKomplettenPlatz();
            CurrentSammelUmlagerung.ResetAfterUmlagerungAufUmlagerungsPlatz();
            NavigationService.GoBackTo(SelectQuellLagerPageId);
        }

        /// <summary>
        /// Uses the same success rule as the Umlagerungsplatz booking (zero FehlerBeiArtikelEingabe
        /// entries, with a null list treated as an error). On success it stays with the article
        /// selection for the Zielplatz instead of going back to the Quellplatz page.
        /// </summary>
        protected virtual void OnUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.QuellLagerPlatz == null)
            {
                return;
            }
                
            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }
            
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                BroadcastUmlagerungAufZielPlatzSuccess();
                // false marks an article booking rather than a complete place, matching the true
                // passed in OnPlatzUmlagerungAufZielPlatzSucceeded.
                CurrentSammelUmlagerung.ResetAfterUmlagerungAufZielPlatz(false);
                // The view model kept from NavigateToSelectArtikelForZielPlatz is reset so the
                // page shows fresh state when the app returns to it; this requires that page to
                // have been opened.
                selectArtikelForZielPlatzViewModel.Reset();
                NavigationService.GoBackTo(selectArtikelForZielPlatzPageId);
            }
            else
            {
                BroadcastUmlagerungAufZielPlatzError();
            }
        }

        /// <summary>
        /// Once a whole place has been booked to the Zielplatz, no articles remain to pick, so the
        /// flow returns to the Quellplatz page.
        /// </summary>
        protected virtual void OnPlatzUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
            {
                return;
            }
            
            BroadcastUmlagerungAufZielPlatzSuccessForKomplettenPlatz();
            CurrentSammelUmlagerung.ResetAfterUmlagerungAufZielPlatz(true);
            NavigationService.GoBackTo(SelectQuellLagerPageId);
        }

        /// <summary>
        /// Removing before adding ensures the lookup handlers are attached once to the newly
        /// created view model. replaceRoot defaults to true, so the page becomes the new navigation
        /// root unless a caller passes false.
        /// </summary>
        protected void NavigateToSelectUmlagerungsPlatz(bool replaceRoot = true)
        {
            selectUmlagerungsPlatzViewModel = ViewModelFactory.CreateViewModel<SelectUmlagerungsPlatzViewModel>(CurrentSammelUmlagerung);
            RemoveObserversFromFindUmlagerungsPlatz();
            AddObserversToFindUmlagerungsPlatz();
            NavigateTo("SammelUmlagerung.SelectUmlagerungsPlatz", selectUmlagerungsPlatzViewModel, replaceRoot);
        }

        private void BroadcastUmlagerungAufUmlagerungsPlatzSuccess()
        {
            var result = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }
            
            // The displayed text uses the raw place name, while the speech text uses the name run
            // through the text-to-speech formatter; both carry the successfully booked quantity.
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufUmlagerungsPlatz_Buchung_Success", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName);
            string textForSpeech = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            string textForSpeechAll = LocalizationProvider.Localize("SammelUmlagerung_AufUmlagerungsPlatz_Buchung_Success_Speech", result.ErfolgreichGebuchteMenge, textForSpeech);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textForSpeechAll);
        }

        private void BroadcastUmlagerungAufUmlagerungsPlatzError()
        {
            var result = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }
            
            // The error text carries the booked quantity, the place name and the count of failed
            // article entries, and is only displayed, with no speech variant.
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufUmlagerungsPlatz_Buchung_FehlerBeimBuchen", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName, result.FehlerBeiArtikelEingabe?.Count);
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        private void BroadcastUmlagerungAufUmlagerungsPlatzSuccessForKomplettenPlatz()
        {
            // The speech-formatted name of the target place is passed into the displayed text,
            // while the spoken text takes no arguments. This reads ZielLagerPlatz without a null
            // check.
            string textForSpeech = textToSpeechFormatter.FormatLagerplatz(CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.ZielLagerPlatz.Name);
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufUmlagerungsPlatz_PlatzBuchung_Success", textForSpeech);
            string textForSpeechAll = LocalizationProvider.Localize("SammelUmlagerung_AufUmlagerungsPlatz_PlatzBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textForSpeechAll);
        }
        
        private void BroadcastUmlagerungAufZielPlatzSuccess()
        {
            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }
            
            // Same pattern as the Umlagerungsplatz success message, with Zielplatz resource keys.
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_Buchung_Success", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName);
            string textForSpeech = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            string textForSpeechAll = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_Buchung_Success_Speech", result.ErfolgreichGebuchteMenge, textForSpeech);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textForSpeechAll);
        }

        private void BroadcastUmlagerungAufZielPlatzError()
        {
            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }
            
            // Same pattern as the Umlagerungsplatz error message, with Zielplatz resource keys.
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_Buchung_FehlerBeimBuchen", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName, result.FehlerBeiArtikelEingabe?.Count);
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        private void BroadcastUmlagerungAufZielPlatzSuccessForKomplettenPlatz()
        {
            // Same pattern as the Umlagerungsplatz complete-place message, with Zielplatz resource
            // keys; it reads ZielLagerPlatz without a null check.
            string textForSpeech = textToSpeechFormatter.FormatLagerplatz(CurrentSammelUmlagerung.UmlagerungAufZielPlatz.ZielLagerPlatz.Name);
            string text = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzBuchung_Success", textForSpeech);
            string textForSpeechAll = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textForSpeechAll);
        }

        /// <summary>
        /// Handles the booking of a place into another Lager and returns quietly when no target
        /// Lager is set. On success it resets the relocation state and goes back to the Quellplatz
        /// page.
        /// </summary>
        private void OnPlatzInLagerUmlagerungSucceeded()
        {
            if (CurrentSammelUmlagerung.ZielLager == null)
            {
                return;
            }
            
            BroadcastPlatzUmlagerungInLagerSuccess();
            CurrentSammelUmlagerung.ResetAfterUmlagerungInLager();
            NavigationService.GoBackTo(SelectQuellLagerPageId);
        }

        private void BroadcastPlatzUmlagerungInLagerSuccess()
        {
            var text = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzInLagerBuchung_Success", CurrentSammelUmlagerung.ZielLager.Name);
            var textForSpeechAll = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzInLagerBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textForSpeechAll);
        }

        /// <summary>
        /// true shows the shared dialog and false dismisses it, whichever booking request raised
        /// the change.
        /// </summary>
        private void OnUmlagerungIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void CurrentSammelUmlagerung_OnZielPlatzRequested()
        {
            NavigateToSelectArtikelForZielPlatz();
        }

        private void CurrentSammelUmlagerung_OnAnderesLagerRequested()
        {
            NavigateToSelectLager();
        }
        
        private void NavigateToSelectQuellLagerPlatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectQuellLagerPlatzViewModel>(CurrentSammelUmlagerung);
            // The returned page id is stored as the back target for the success handlers and for
            // the empty-article event.
            SelectQuellLagerPageId = NavigateTo("SammelUmlagerung.SelectQuellLagerPlatz", viewModel);
        }

        private void NavigateToSelectArtikelForUmlagerungsPlatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectArtikelForUmlagerungsPlatzViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectArtikelForUmlagerungsPlatz", viewModel);
        }

        private void NavigateToSelectArtikelForZielPlatz()
        {
            selectArtikelForZielPlatzViewModel = ViewModelFactory.CreateViewModel<SelectArtikelForZielPlatzViewModel>(CurrentSammelUmlagerung);
            // Both the view model and its page id are stored so OnUmlagerungAufZielPlatzSucceeded
            // can reset it and navigate back to it.
            selectArtikelForZielPlatzPageId = NavigateTo("SammelUmlagerung.SelectArtikelForZielPlatz", selectArtikelForZielPlatzViewModel);
        }

        private void NavigateToSelectLager()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectLagerViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectLager", viewModel);
        }

        /// <summary>
        /// Does nothing before the Umlagerungsplatz page has been opened once.
        /// </summary>
        private void AddObserversToFindUmlagerungsPlatz()
        {
            if (selectUmlagerungsPlatzViewModel == null)
            {
                return;
            }

            selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException += FindUmlagerungsPlatz_OnThrewException;
            selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded += FindUmlagerungsPlatz_OnSucceeded;
        }

        private void RemoveObserversFromFindUmlagerungsPlatz()
        {
            if (selectUmlagerungsPlatzViewModel == null)
            {
                return;
            }

            selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException -= FindUmlagerungsPlatz_OnThrewException;
            selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded -= FindUmlagerungsPlatz_OnSucceeded;
        }

        /// <summary>
        /// On failure the observers are only detached, so no automatic selection takes place.
        /// </summary>
        private void FindUmlagerungsPlatz_OnThrewException(Exception e)
        {
            RemoveObserversFromFindUmlagerungsPlatz();
        }

        /// <summary>
        /// Detaching first means the automatic selection runs at most once per opening of the page.
        /// </summary>
        private void FindUmlagerungsPlatz_OnSucceeded()
        {
            RemoveObserversFromFindUmlagerungsPlatz();
            AutoSelectUmlagerungsPlatz();
        }

        /// <summary>
        /// Picks the place automatically only when the lookup returned exactly one. For example, a
        /// ResultList of one place sets UmlagerungsPlatz to it, while zero or two places leave the
        /// choice to the user.
        /// </summary>
        private void AutoSelectUmlagerungsPlatz()
        {
            var uelagerungsPlatze = selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.ResultList;
            
            if (uelagerungsPlatze.Count != 1)
            {
                return;
            }
            
            CurrentSammelUmlagerung.UmlagerungsPlatz = uelagerungsPlatze.First();
        }

        private void OnUmlagerungAufZielPlatzArtikelSelected()
        {
            NavigateToSelectZielLagerPlatzForArtikelList();
        }
        
        private void OnUmlagerungAufZielPlatzKompletterPlatzSelected()
        {
            NavigateToSelectZielLagerPlatzForKomplettenPlatz();
        }
        
        private void NavigateToSelectZielLagerPlatzForArtikelList()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectZielLagerPlatzForArtikelList", viewModel);
        }

        private void NavigateToSelectZielLagerPlatzForKomplettenPlatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForKomplettenPlatzViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatz", viewModel);
        }

        /// <summary>
        /// Once no articles are left on the Umlagerungsplatz, the flow returns to the Quellplatz
        /// selection.
        /// </summary>
        private void CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty()
        {
            NavigationService.GoBackTo(SelectQuellLagerPageId);
        }
    }
}
