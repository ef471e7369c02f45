/*
 * Drives the stock-addition process across two pages, an article selection and a location
 * selection, both bound to one Plusbuchung domain model. Start opens the article page and keeps
 * its view model and page id. When the domain model reports a selected article, the controller
 * pushes the location page; choosing a location there starts the service request. The request's
 * refreshing flag shows or hides one progress dialog, and exceptions go to the shared exception
 * handler. On success the controller announces the result, resets the domain model and the article
 * view model, and returns to the stored article page so the next booking can begin.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    using System;
    using CYLATRO.WMS.MobileApp.Annotations;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Localization;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung;

    public class PlusbuchungController : ProcessController
    {
        /// <summary>
        /// Show and Dismiss both use this id, so they pair on the same dialog.
        /// </summary>
        private const string ProgressDialogId = "PlusbuchungController";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// The view model and page id are kept so the success handler can reset the page and return
        /// to it.
        /// </summary>
        private SelectArtikelViewModel selectArtikelViewModel;
        private Guid selectArtikelPageId;

        public PlusbuchungController(
            [NotNull] IDomainModelFactory domainModelFactory,
            [NotNull] IViewModelFactory viewModelFactory,
            [NotNull] INavigationService navigationService,
            [NotNull] IExceptionHandler exceptionHandler,
            [NotNull] ILocalizationProvider localizationProvider,
            [NotNull] ITextBroadcastService textBroadcastService,
            [NotNull] IAuthorizationDomain authorizationDomain,
            [NotNull] IAlertService alertService,
            [NotNull] IProgressService progressService,
            [NotNull] ITextToSpeechFormatter textToSpeechFormatter,
            [NotNull] IPopupService popupNavigationService)
            : base(domainModelFactory,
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

        public Plusbuchung CurrentPlusbuchung { get; private set; }

        public override void Start()
        {
            base.Start();

            // The article page is the first step; nothing else is opened until an article is
            // selected.
            this.NavigateToSelectArtikel();
        }

        protected override void CreateDomainModel()
        {
            this.CurrentPlusbuchung = this.DomainModelFactory.CreateDomainModel<Plusbuchung>();
        }

        protected override void DestroyDomainModel()
        {
            this.CurrentPlusbuchung = null;
        }

        /// <summary>
        /// Dereferences CurrentPlusbuchung, so it must run after CreateDomainModel has assigned it;
        /// otherwise it throws a NullReferenceException.
        /// </summary>
        protected override void RegisterEvents()
        {
            this.CurrentPlusbuchung.OnArtikelSelected += this.CurrentPlusbuchung_OnArtikelSelected;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded += this.PlusbuchungServiceRequest_OnSucceeded;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException += this.PlusbuchungServiceRequest_OnThrewException;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged += this.PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        /// <summary>
        /// Must remove exactly the handlers added in RegisterEvents, from the same
        /// CurrentPlusbuchung, before DestroyDomainModel sets it to null.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            this.CurrentPlusbuchung.OnArtikelSelected -= this.CurrentPlusbuchung_OnArtikelSelected;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded -= this.PlusbuchungServiceRequest_OnSucceeded;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException -= this.PlusbuchungServiceRequest_OnThrewException;
            this.CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged -= this.PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        private void CurrentPlusbuchung_OnArtikelSelected()
        {
            this.NavigateToSelectLagerPlatz();
        }

        private void NavigateToSelectArtikel()
        {
            this.selectArtikelViewModel = this.ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(this.CurrentPlusbuchung);
            // Reset runs before navigation so the page opens without values from an earlier run.
            this.selectArtikelViewModel.Reset();
            // The returned page id is the target of GoBackTo after a successful booking.
            this.selectArtikelPageId = this.NavigateTo("Plusbuchung.SelectArtikel", this.selectArtikelViewModel, true);
        }

        private void NavigateToSelectLagerPlatz()
        {
            var viewModel = this.ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(this.CurrentPlusbuchung);
            // The location page's id is not stored; after success the controller returns to the
            // article page instead.
            this.NavigateTo("Plusbuchung.SelectLagerPlatz", viewModel);
        }

        private void PlusbuchungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Shows the dialog while the request is refreshing and dismisses it on any false
            // value.
            if (isRefreshing)
            {
                this.ProgressService.Show(PlusbuchungController.ProgressDialogId);
                return;
            }

            this.ProgressService.Dismiss(PlusbuchungController.ProgressDialogId);
        }

        private void PlusbuchungServiceRequest_OnThrewException(Exception obj)
        {
            // Service errors are passed on unchanged; the domain model is not reset, so the user
            // stays on the current page.
            this.ExceptionHandler.HandleException(obj);
        }

        private void PlusbuchungServiceRequest_OnSucceeded()
        {
            // The broadcast must come before ResetAfterBuchung, because the message reads the
            // request's Result and the reset calls Reset on that same request.
            this.BroadcastPlusbuchungSuccess();
            this.CurrentPlusbuchung.ResetAfterBuchung();
            // The article view model is cleared as well, so the page the user returns to shows no
            // previous selection.
            this.selectArtikelViewModel.Reset();
            this.NavigationService.GoBackTo(this.selectArtikelPageId);
        }

        private void BroadcastPlusbuchungSuccess()
        {
            // If the domain model, the request or the Result is missing, nothing is announced and
            // the success path continues.
            var result = this.CurrentPlusbuchung?.PlusbuchungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            // The display text uses the raw location name, while the speech text below uses the
            // formatter's spoken form of it. Both take the same quantity and article number.
            var message = this.LocalizationProvider.Localize("Plusbuchung_Buchung_Success", result.MengeAktuell, result.ArtikelNummer, result.WarenLagerPlatzName);
            var lagerPlatzSpeak = this.textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            var messageSpeak = this.LocalizationProvider.Localize("Plusbuchung_Buchung_Success_Speech", result.MengeAktuell, result.ArtikelNummer, lagerPlatzSpeak);
            this.TextBroadcastService.Broadcast(TextBroadcastType.Success, message, messageSpeak);
        }
    }
}
