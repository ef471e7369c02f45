/*
 * Runs the Einlagerung workflow across its pages: choosing a WarenEingangsPlatz, choosing articles
 * or the whole place, then choosing a target place and posting the move. Domain events of
 * CurrentEinlagerung decide which page comes next. The two service requests, one per-article and
 * one whole-place, drive the success or error messages, the resets and the return navigation.
 * After the WarenEingangsPlatz page opens, a one-shot observer on its place lookup auto-selects
 * the single listed place when it holds stock. Page ids returned by NavigateTo are stored so later
 * steps can go back to a specific page.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.ViewModel.Einlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{
    public class EinlagerungController : ProcessController
    {
        /// <summary>
        /// Both service requests use this dialog id, so whichever request is refreshing shows and
        /// dismisses the same progress dialog.
        /// </summary>
        private const string ProgressDialogId = "Einlagerung_Buchung";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// Kept so it can be reset after a successful move. It is replaced every time the article
        /// page is opened.
        /// </summary>
        private SelectArtikelViewModel selectArtikelViewModel;
        /// <summary>
        /// Target of GoBackTo after a successful per-article move.
        /// </summary>
        private Guid selectArtikelPageId;
        /// <summary>
        /// The observer helpers read this field, so it must be assigned before
        /// AddObserversToFindWarenEingangsPlatz; while it is null, both helpers do nothing.
        /// </summary>
        private SelectWarenEingangsPlatzViewModel selectWarenEingangsPlatzViewModel;
        /// <summary>
        /// Target of GoBackTo after a whole-place move or when the source place has run empty.
        /// </summary>
        private Guid selectWarenEingangsPlatzPageId;

        public EinlagerungController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory,
                                     INavigationService navigationService, IExceptionHandler exceptionHandler,
                                     ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService,
                                     IAuthorizationDomain authorizationDomain, IAlertService alertService, IProgressService progressService,
                                     ITextToSpeechFormatter textToSpeechFormatter, IPopupService popupNavigationService)
            : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler, localizationProvider, textBroadcastService,
                   authorizationDomain, alertService, progressService, popupNavigationService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        public Einlagerung CurrentEinlagerung { get; private set; }

        public override void Start()
        {
            base.Start();

            NavigateToSelectWarenEingangPlatz();
        }

        protected override void CreateDomainModel()
        {
            CurrentEinlagerung = DomainModelFactory.CreateDomainModel<Einlagerung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentEinlagerung = null;
        }

        /// <summary>
        /// Both requests share one progress handler and the common exception handler. Every line
        /// here is undone in UnRegisterEvents.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentEinlagerung.OnQuellLagerPlatzSelected += CurrentEinlagerung_OnQuellLagerPlatzSelected;
            CurrentEinlagerung.OnArtikelSelected += CurrentEinlagerung_OnArtikelSelected;
            CurrentEinlagerung.OnKompletterPlatzSelected += CurrentEinlagerung_OnKompletterPlatzSelected;
            CurrentEinlagerung.OnArtikelAufQuellPlatzEmpty += CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty;
            CurrentEinlagerung.UmlagerungServiceRequest.OnSucceeded += CurrentEinlagerung_OnUmlagerungSucceeded;
            CurrentEinlagerung.UmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentEinlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged += CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;

            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnSucceeded += CurrentEinlagerung_OnPlatzUmlagerungSucceeded;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentEinlagerung.OnQuellLagerPlatzSelected -= CurrentEinlagerung_OnQuellLagerPlatzSelected;
            CurrentEinlagerung.OnArtikelSelected -= CurrentEinlagerung_OnArtikelSelected;
            CurrentEinlagerung.OnKompletterPlatzSelected -= CurrentEinlagerung_OnKompletterPlatzSelected;
            CurrentEinlagerung.OnArtikelAufQuellPlatzEmpty -= CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty;
            CurrentEinlagerung.UmlagerungServiceRequest.OnSucceeded -= CurrentEinlagerung_OnUmlagerungSucceeded;
            CurrentEinlagerung.UmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentEinlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged -= CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;

            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnSucceeded -= CurrentEinlagerung_OnPlatzUmlagerungSucceeded;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;

            // Also detaches the place-lookup observers, which are still attached if the lookup
            // never finished.
            RemoveObserversFromFindWarenEingangsPlatz();
        }

        private void CurrentEinlagerung_OnUmlagerungIsRefreshingChanged(bool isRefreshing)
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

        private void CurrentEinlagerung_OnQuellLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }

        private void CurrentEinlagerung_OnUmlagerungSucceeded()
        {
            // Re-reads the result from the request. Without a result there is nothing to report,
            // so no reset or navigation happens.
            EinlagerungResult result = (CurrentEinlagerung?.UmlagerungServiceRequest)?.Result;

            if (result == null)
            {
                return;
            }

            // Success requires an existing, empty error list. A null list makes the ?. comparison
            // false and is reported as an error. With, for example, 3 errors, the error message
            // carries the count 3 and the current page stays.
            if (result.FehlerBeiArtikelEingabe?.Count == 0) // Erfolg
            {
                // The success message is built from the request's result before the domain model
                // and the article page are reset. Navigation then returns to the article page so
                // the next article can be entered.
                BroadcastEinlagerungSuccess();
                CurrentEinlagerung.ResetAfterUmlagerung(false);
                selectArtikelViewModel.Reset();
                NavigationService.GoBackTo(selectArtikelPageId);
            }
            else
            {
                BroadcastEinlagerungError();
            }
        }

        private void CurrentEinlagerung_OnPlatzUmlagerungSucceeded()
        {
            // The message reads ZielLagerPlatz from the domain model, so it is built before
            // ResetAfterUmlagerung. Afterwards navigation goes back to place selection rather than
            // article selection, because the whole place was moved.
            BroadcastEinlagerungSuccessForKomplettenPlatz();
            CurrentEinlagerung.ResetAfterUmlagerung(false);
            selectArtikelViewModel.Reset();
            NavigationService.GoBackTo(selectWarenEingangsPlatzPageId);
        }

        /// <summary>
        /// The shown text includes the place name formatted for text-to-speech. The spoken text is
        /// a fixed localized phrase without arguments.
        /// </summary>
        private void BroadcastEinlagerungSuccessForKomplettenPlatz()
        {
            var lagerplatz = textToSpeechFormatter.FormatLagerplatz(CurrentEinlagerung.ZielLagerPlatz.Name);
            var text = LocalizationProvider.Localize("Einlagerung_PlatzBuchung_Success", lagerplatz);
            var speechText = LocalizationProvider.Localize("Einlagerung_PlatzBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, speechText);
        }

        private void BroadcastEinlagerungSuccess()
        {
            EinlagerungResult result = (CurrentEinlagerung?.UmlagerungServiceRequest)?.Result;

            if (result == null)
            {
                return;
            }

            // The shown text uses the raw place name and the spoken text uses the speech-formatted
            // name. Both carry the successfully booked quantity.
            var text = LocalizationProvider.Localize("Einlagerung_Buchung_Success", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName);
            var lagerplatz = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            var speechText = LocalizationProvider.Localize("Einlagerung_Buchung_Success_Speech", result.ErfolgreichGebuchteMenge, lagerplatz);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, speechText);
        }

        private void BroadcastEinlagerungError()
        {
            EinlagerungResult result = (CurrentEinlagerung?.UmlagerungServiceRequest)?.Result;

            if (result == null)
            {
                return;
            }

            // The number of failed article entries is passed as the last argument. It is null when
            // the result has no error list.
            var text = LocalizationProvider.Localize("Einlagerung_Buchung_FehlerBeimBuchen", result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName, result.FehlerBeiArtikelEingabe?.Count);
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        private void CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty()
        {
            // Navigates back to place selection first, then shows an alert whose title, message
            // and close label are all localized.
            NavigationService.GoBackTo(selectWarenEingangsPlatzPageId);

            var title = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Title");
            var message = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Message");
            var closeLabel = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Close");

            AlertService.DisplayAlert(title, message, closeLabel, null);
        }

        private void NavigateToSelectWarenEingangPlatz()
        {
            // A new view model is created on every visit, so the field always points at the page
            // being shown.
            selectWarenEingangsPlatzViewModel = ViewModelFactory.CreateViewModel<SelectWarenEingangsPlatzViewModel>(CurrentEinlagerung);

            // Removing before adding keeps at most one subscription of each handler on this view
            // model.
            RemoveObserversFromFindWarenEingangsPlatz();
            AddObserversToFindWarenEingangsPlatz();

            selectWarenEingangsPlatzPageId = NavigateTo("Einlagerung.SelectWarenEingangsPlatz", selectWarenEingangsPlatzViewModel, true);
        }

        private void AddObserversToFindWarenEingangsPlatz()
        {
            if (selectWarenEingangsPlatzViewModel == null)
            {
                return;
            }

            selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException += FindWarenEingangsPlatz_OnThrewException;
            selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded += FindWarenEingangsPlatz_OnSucceeded;
        }

        private void RemoveObserversFromFindWarenEingangsPlatz()
        {
            if (selectWarenEingangsPlatzViewModel == null)
            {
                return;
            }

            selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException -= FindWarenEingangsPlatz_OnThrewException;
            selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded -= FindWarenEingangsPlatz_OnSucceeded;
        }

        /// <summary>
        /// The lookup failed, so the observers are detached and no later result can trigger
        /// auto-selection on this page.
        /// </summary>
        private void FindWarenEingangsPlatz_OnThrewException(Exception e)
        {
            RemoveObserversFromFindWarenEingangsPlatz();
        }

        /// <summary>
        /// Detaching first makes auto-selection one-shot per navigation. Later refreshes of the
        /// list on the same page do not select again.
        /// </summary>
        private void FindWarenEingangsPlatz_OnSucceeded()
        {
            RemoveObserversFromFindWarenEingangsPlatz();
            AutoSelectWarenEingangsPlatz();
        }

        /// <summary>
        /// Picks the source place only when the lookup returns exactly one place with positive
        /// MengeGesamt. For example, one place with MengeGesamt 4 is set as QuellLagerPlatz. One
        /// place with 0, or two places, leave the choice to the user.
        /// </summary>
        private void AutoSelectWarenEingangsPlatz()
        {
            var warenEingangsPlaetze = selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.ResultList;

            if (warenEingangsPlaetze.Count != 1)
            {
                return;
            }

            var warenEingangsPlatz = warenEingangsPlaetze.First();

            if (warenEingangsPlatz.MengeGesamt <= 0)
            {
                return;
            }

            CurrentEinlagerung.QuellLagerPlatz = warenEingangsPlatz;
        }

        /// <summary>
        /// Per-article selection and whole-place selection lead to different target-place pages,
        /// and both pages get the same domain model.
        /// </summary>
        private void CurrentEinlagerung_OnArtikelSelected()
        {
            NavigateToSelectZielLagerPlatzForArtikelList();
        }

        private void CurrentEinlagerung_OnKompletterPlatzSelected()
        {
            NavigateToSelectZielLagerPlatzForKomplettenPlatz();
        }

        private void NavigateToSelectZielLagerPlatzForArtikelList()
        {
            var selectZielLagerPlatzViewModel = ViewModelFactory
                .CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(CurrentEinlagerung);

            NavigateTo("Einlagerung.SelectZielLagerPlatzForArtikelList", selectZielLagerPlatzViewModel, false);
        }

        private void NavigateToSelectZielLagerPlatzForKomplettenPlatz()
        {
            var selectZielLagerPlatzViewModel = ViewModelFactory
                .CreateViewModel<SelectZielLagerPlatzForKomplettenPlatzViewModel>(CurrentEinlagerung);

            NavigateTo("Einlagerung.SelectZielLagerPlatzForKomplettenPlatz", selectZielLagerPlatzViewModel, false);
        }

        /// <summary>
        /// Creates a fresh view model, resets it before display and keeps its page id for GoBackTo
        /// after a successful per-article move.
        /// </summary>
        private void NavigateToSelectArtikel()
        {
            selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentEinlagerung);
            selectArtikelViewModel.Reset();

            selectArtikelPageId = NavigateTo("Einlagerung.SelectArtikel", selectArtikelViewModel, false);
        }
    }
}
