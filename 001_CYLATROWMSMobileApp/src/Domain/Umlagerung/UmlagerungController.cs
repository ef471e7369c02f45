/*
 * Drives the single-relocation process screen by screen. Start opens the source-place page, the
 * domain model's source-selected event opens the article page, and its article-selected event
 * opens the target-place page. The booking runs in the domain model's service request. This
 * controller turns that request's events into a progress dialog, success or error broadcasts, and
 * exception handling. After a booking with no article errors it resets the domain model and the
 * article page, then returns to the remembered source-place page.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    public class UmlagerungController : ProcessController
    {
        /// <summary>
        /// One id serves both Show and Dismiss, so the dialog opened for a booking is the one
        /// closed when refreshing ends.
        /// </summary>
        private const string ProgressDialogId = "Umlagerung_Buchung";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;

        private SelectArtikelViewModel? selectArtikelViewModel;
        /// <summary>
        /// Returned by NavigateTo for the source page and used after a successful booking to go
        /// back to that page.
        /// </summary>
        private Guid selectQuellLagerPageId;
        private SelectQuellLagerPlatzViewModel? selectQuellLagerPlatzViewModel;

        public UmlagerungController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory,
            INavigationService navigationService, IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            ITextToSpeechFormatter textToSpeechFormatter,
            IPopupService popupNavigationService)
            : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler, localizationProvider,
                textBroadcastService, authorizationDomain, alertService, progressService, popupNavigationService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        public Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>? CurrentUmlagerung { get; private set; }

        public override void Start()
        {
            base.Start();

            NavigateToSelectQuellLagerPlatz();
        }

        protected override void CreateDomainModel()
        {
            CurrentUmlagerung = DomainModelFactory.CreateDomainModel<Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentUmlagerung = null;
        }

        protected override void RegisterEvents()
        {
            // Relies on CreateDomainModel having set CurrentUmlagerung, since the null-forgiving
            // operator does not guard it. Each subscription here has a matching removal in
            // UnRegisterEvents, and the two lists must stay in sync.
            CurrentUmlagerung!.OnQuellLagerPlatzSelected += CurrentUmlagerung_OnQuellLagerPlatzSelected;
            CurrentUmlagerung.OnArtikelSelected += CurrentUmlagerung_OnArtikelSelected;

            CurrentUmlagerung.UmlagerungServiceRequest.OnSucceeded += CurrentUmlagerung_OnUmlagerungSucceeded;
            CurrentUmlagerung.UmlagerungServiceRequest.OnThrewException += CurrentUmlagerung_OnUmlagerungThrewException;
            CurrentUmlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged += CurrentUmlagerung_OnUmlagerungIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentUmlagerung!.OnQuellLagerPlatzSelected -= CurrentUmlagerung_OnQuellLagerPlatzSelected;
            CurrentUmlagerung.OnArtikelSelected -= CurrentUmlagerung_OnArtikelSelected;
            CurrentUmlagerung.UmlagerungServiceRequest.OnSucceeded -= CurrentUmlagerung_OnUmlagerungSucceeded;
            CurrentUmlagerung.UmlagerungServiceRequest.OnThrewException -= CurrentUmlagerung_OnUmlagerungThrewException;
            CurrentUmlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged -= CurrentUmlagerung_OnUmlagerungIsRefreshingChanged;
        }

        private void CurrentUmlagerung_OnUmlagerungIsRefreshingChanged(bool isRefreshing)
        {
            // The flag maps directly onto show and dismiss, so one refresh cycle gives one show
            // followed by one dismiss.
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void CurrentUmlagerung_OnQuellLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }

        private void CurrentUmlagerung_OnUmlagerungSucceeded()
        {
            EinlagerungResult? result = CurrentUmlagerung?.UmlagerungServiceRequest?.Result;
            // A missing result, such as after DestroyDomainModel cleared the model, ends the
            // handler without broadcast or navigation.
            if (result == null) return;

            // Success needs an existing, empty error list. A null list makes the comparison null
            // == 0, which is false, so it takes the error branch. Example: Count 0 broadcasts
            // success, resets and goes back; Count 2 broadcasts the error text with 2 as its error
            // count.
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                BroadcastUmlagerungSuccess();
                // The model and the article view model are reset before navigating back to the
                // stored source page.
                CurrentUmlagerung!.ResetAfterUmlagerung(true);
                selectArtikelViewModel?.Reset();
                NavigationService.GoBackTo(selectQuellLagerPageId);
            }
            else
            {
                BroadcastUmlagerungError();
            }
        }

        private void BroadcastUmlagerungSuccess()
        {
            EinlagerungResult? result = CurrentUmlagerung?.UmlagerungServiceRequest?.Result;
            if (result == null) return;

            // The written text takes the raw place name, while the spoken text first passes it
            // through textToSpeechFormatter. Both carry the quantity reported as booked.
            string successText = LocalizationProvider.Localize("Umlagerung_Buchung_Success", result.ErfolgreichGebuchteMenge,
                result.WarenLagerPlatzName);
            string successTextSpeech = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            string successTextSpeechFormatted = LocalizationProvider.Localize("Umlagerung_Buchung_Success_Speech",
                result.ErfolgreichGebuchteMenge, successTextSpeech);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, successText, successTextSpeechFormatted);
        }

        private void BroadcastUmlagerungError()
        {
            EinlagerungResult? result = CurrentUmlagerung?.UmlagerungServiceRequest?.Result;
            if (result == null) return;

            // Reports the booked quantity, the place name and the error count. The count is null
            // when the error list itself is null.
            string errorText = LocalizationProvider.Localize("Umlagerung_Buchung_FehlerBeimBuchen",
                result.ErfolgreichGebuchteMenge, result.WarenLagerPlatzName, result.FehlerBeiArtikelEingabe?.Count);

            TextBroadcastService.Broadcast(TextBroadcastType.Error, errorText);
        }

        private void CurrentUmlagerung_OnUmlagerungThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void NavigateToSelectQuellLagerPlatz()
        {
            // A new view model is created and reset on each call, and the returned page id
            // replaces the stored one.
            selectQuellLagerPlatzViewModel =
                ViewModelFactory.CreateViewModel<SelectQuellLagerPlatzViewModel>(CurrentUmlagerung);
            selectQuellLagerPlatzViewModel.Reset();
            selectQuellLagerPageId = NavigateTo("Umlagerung.SelectQuellLagerPlatz", selectQuellLagerPlatzViewModel, true);
        }

        private void CurrentUmlagerung_OnArtikelSelected()
        {
            NavigateToSelectZielLagerPlatz();
        }

        private void NavigateToSelectZielLagerPlatz()
        {
            NavigateTo("Umlagerung.SelectZielLagerPlatzForArtikelList", ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(CurrentUmlagerung), false);
        }

        private void NavigateToSelectArtikel()
        {
            // Recreated on each source selection and kept in a field so the success handler can
            // reset it.
            selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentUmlagerung);
            selectArtikelViewModel.Reset();
            NavigateTo("Umlagerung.SelectArtikel", selectArtikelViewModel, false);
        }
    }
}
