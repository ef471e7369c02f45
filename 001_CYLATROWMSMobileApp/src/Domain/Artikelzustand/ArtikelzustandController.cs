/*
 * Drives the article-condition booking workflow as a chain of pages. It opens the storage-location
 * page, then reacts to events raised by ArtikelzustandDomain to move on to article selection,
 * optional serial-number entry and condition selection, and finally sends the change request. The
 * domain is the shared state: every view model is created against CurrentArtikelzustandDomain, and
 * the domain's setters raise the events handled here. Handlers are attached in RegisterEvents and
 * detached in UnRegisterEvents, so both must run while a domain exists. A successful request
 * announces the result, resets the domain and the article page, and jumps back to that page for
 * the next article.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
    public class ArtikelzustandController : ProcessController
    {
        /// <summary>
        /// The same id is passed to both Show and Dismiss so the progress dialog opened for a
        /// request is the one closed when it finishes.
        /// </summary>
        private const string ProgressDialogId = "ArtikelzustandController";

        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// Assigned each time the article page is navigated to, and used after a successful booking
        /// to return to that page.
        /// </summary>
        private Guid selectArtikelPageId;

        /// <summary>
        /// Backing fields for the lazily built view models below; CreateDomainModel clears them so
        /// they are rebuilt for a new domain.
        /// </summary>
        private SelectArtikelViewModel selectArtikelViewModel;
        private SelectZustandViewModel selectZustandViewModel;
        private EnterSeriennummernViewModel enterSeriennummernViewModel;

        public ArtikelzustandController(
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

        public ArtikelzustandDomain CurrentArtikelzustandDomain { get; private set; }

        /// <summary>
        /// Builds the view model on first use, or again after it was disposed, bound to whatever
        /// domain is current at that moment.
        /// </summary>
        private SelectArtikelViewModel SelectArtikelViewModel
        {
            get
            {
                if (selectArtikelViewModel == null || selectArtikelViewModel.IsDisposed)
                {
                    selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentArtikelzustandDomain);
                }

                return selectArtikelViewModel;
            }
        }

        private SelectZustandViewModel SelectZustandViewModel
        {
            get
            {
                if (selectZustandViewModel == null || selectZustandViewModel.IsDisposed)
                {
                    selectZustandViewModel = ViewModelFactory.CreateViewModel<SelectZustandViewModel>(CurrentArtikelzustandDomain);
                }

                return selectZustandViewModel;
            }
        }

        private EnterSeriennummernViewModel EnterSeriennummernViewModel
        {
            get
            {
                if (enterSeriennummernViewModel == null || enterSeriennummernViewModel.IsDisposed)
                {
                    enterSeriennummernViewModel = ViewModelFactory.CreateViewModel<EnterSeriennummernViewModel>(CurrentArtikelzustandDomain);
                }

                return enterSeriennummernViewModel;
            }
        }

        /// <summary>
        /// After the base start-up, the workflow always begins on the storage-location page.
        /// </summary>
        public override void Start()
        {
            base.Start();

            NavigateToSelectLagerPlatz();
        }

        /// <summary>
        /// The cached view models are dropped first because each was created against the previous
        /// domain; leaving them would bind the pages to stale state.
        /// </summary>
        protected override void CreateDomainModel()
        {
            selectArtikelViewModel = null;
            selectZustandViewModel = null;
            enterSeriennummernViewModel = null;

            CurrentArtikelzustandDomain = DomainModelFactory.CreateDomainModel<ArtikelzustandDomain>();
        }

        /// <summary>
        /// Handlers still need the domain to detach, so UnRegisterEvents has to run before this
        /// clears it.
        /// </summary>
        protected override void DestroyDomainModel()
        {
            CurrentArtikelzustandDomain = null;
        }

        /// <summary>
        /// Each subscription here has an exact counterpart in UnRegisterEvents; a line added to one
        /// without the other leaves a handler attached to a dead domain.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnSucceeded += ChangeArtikelZustandServiceRequestOnOnSucceeded;
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnIsRefreshingChanged += ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged;

            CurrentArtikelzustandDomain.OnLagerPlatzSelected += OnLagerPlatzSelected;
            CurrentArtikelzustandDomain.OnArtikelSelected += OnArtikelSelected;
            CurrentArtikelzustandDomain.OnZustandSelected += OnZustandSelected;
            CurrentArtikelzustandDomain.OnSeriennummernEntered += OnSeriennummernEntered;
        }

        protected override void UnRegisterEvents()
        {
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnSucceeded -= ChangeArtikelZustandServiceRequestOnOnSucceeded;
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnIsRefreshingChanged -= ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged;

            CurrentArtikelzustandDomain.OnLagerPlatzSelected -= OnLagerPlatzSelected;
            CurrentArtikelzustandDomain.OnArtikelSelected -= OnArtikelSelected;
            CurrentArtikelzustandDomain.OnZustandSelected -= OnZustandSelected;
            CurrentArtikelzustandDomain.OnSeriennummernEntered -= OnSeriennummernEntered;
        }

        private void OnZustandSelected()
        {
            //if Retourenposition > 0 , show Modal Form, otherwise continue with processing
            if (CurrentArtikelzustandDomain.CurrentArtikel.RetourePosition > 0)
            {
                // Both buttons lead to a booking; the choice only decides the flag sent with it,
                // e.g. RetourePosition 3 and Accept send ChangeRetourePos true.
                SelectZustandViewModel.AlertService.DisplayAlert(
                    LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Title"),
                    LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Message"),
                    LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Accept"),
                    () => { EditRetourePosAction(true); },
                    LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Cancel"),
                    () => { EditRetourePosAction(false); });
            }
            else
            {
                CurrentArtikelzustandDomain.PerformChangeArtikelzustand();
            }
        }

        /// <summary>
        /// The flag is stored on the domain before the request is built, because CreateWarenBuchung
        /// reads it from there.
        /// </summary>
        private void EditRetourePosAction(bool editRetourePos)
        {
            CurrentArtikelzustandDomain.EditRetourePos = editRetourePos;
            CurrentArtikelzustandDomain.PerformChangeArtikelzustand();
        }

        private void OnSeriennummernEntered()
        {
            NavigateToSelectZustand();
        }

        private void OnLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }

        /// <summary>
        /// Articles flagged IsLagerArtikel go through serial-number entry first; all others go
        /// straight to condition selection.
        /// </summary>
        private void OnArtikelSelected()
        {
            if (CurrentArtikelzustandDomain.CurrentArtikel.IsLagerArtikel)
            {
                NavigateToEnterSeriennummern();

                // A serial number already read from the scanned EAN-128 code is filled in and
                // submitted automatically, which skips manual entry when the command can run.
                if (!string.IsNullOrWhiteSpace(SelectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128))
                {
                    // This runs after NavigateToEnterSeriennummern has called Reset on the view
                    // model, so the value is assigned after that reset rather than before it.
                    EnterSeriennummernViewModel.Seriennummer = SelectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128;
                    EnterSeriennummernViewModel.SubmitSeriennummerCommand.ExecuteIfCan();
                }
            }
            else
            {
                NavigateToSelectZustand();
            }
        }

        /// <summary>
        /// Shows the progress dialog while the change request is running and hides it once the
        /// request stops refreshing.
        /// </summary>
        private void ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged(bool isRefreshing)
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

        private void ChangeArtikelZustandServiceRequestOnOnSucceeded()
        {
            // Without a result, nothing is announced, reset or navigated, and the user stays on
            // the current page.
            if (CurrentArtikelzustandDomain?.ChangeArtikelZustandServiceRequest?.Result == null)
            {
                return;
            }

            BroadcastChangeArtikelZustandSuccess();

            // The domain and the article page are reset before navigating, so the user returns to
            // an empty article page on the same storage location.
            CurrentArtikelzustandDomain.ResetAfterBuchung();
            SelectArtikelViewModel.Reset();
            NavigationService.GoBackTo(selectArtikelPageId);
        }

        private void BroadcastChangeArtikelZustandSuccess()
        {
            var result = CurrentArtikelzustandDomain?.ChangeArtikelZustandServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            var text = LocalizationProvider.Localize("Artikelzustand_Buchung_Success", result.MengeAktuell, result.ArtikelNummer, result.WarenLagerPlatzName);
            // The on-screen text uses the raw storage-location name, while the spoken text uses
            // the version formatted for speech output.
            var ttsLagerplatz = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            var speech = LocalizationProvider.Localize("Artikelzustand_Buchung_Success_Speech", result.MengeAktuell, result.ArtikelNummer, ttsLagerplatz);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, speech);
        }

        private void NavigateToSelectLagerPlatz()
        {
            // Unlike the other pages, this view model is not cached; a new one is created on every
            // call.
            var selectLagerPatzPage = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentArtikelzustandDomain);
            NavigateTo("Artikelzustand.SelectLagerPlatz", selectLagerPatzPage, true);
        }

        private void NavigateToSelectArtikel()
        {
            // Reset runs on every visit, so reopening the page after a booking or going back never
            // shows the previous article.
            SelectArtikelViewModel.Reset();
            // The returned page id is kept so the success handler can go back to exactly this
            // page.
            selectArtikelPageId = NavigateTo("Artikelzustand.SelectArtikel", SelectArtikelViewModel, false);
        }

        private void NavigateToSelectZustand()
        {
            SelectZustandViewModel.Reset();
            NavigateTo("Artikelzustand.SelectZustand", SelectZustandViewModel, false);
        }

        private void NavigateToEnterSeriennummern()
        {
            EnterSeriennummernViewModel.Reset();
            NavigateTo("Artikelzustand.EnterSeriennummern", EnterSeriennummernViewModel, false);
        }
    }
}
