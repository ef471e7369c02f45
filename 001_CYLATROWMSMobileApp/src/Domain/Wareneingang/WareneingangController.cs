/*
 * Leads the user through goods receipt for one Wareneingang domain model: order or supplier, then
 * article, then serial numbers if the article tracks them, then storage place. Each step is
 * started by a domain event that RegisterEvents wires to a handler here, which creates the next
 * view model and navigates to its page. The ids of the order page and the article page are kept so
 * that GoBackTo can return to them. Events of the storing request drive a progress dialog, result
 * broadcasts and exception handling. User options decide the over-delivery and purchase-price
 * prompts.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    using System;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Localization;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

    public class WareneingangController : ProcessController
    {
        #region Fields

        /// <summary>
        /// The same id is used for Show and Dismiss, so both calls refer to one progress dialog.
        /// </summary>
        private const string ProgressDialogId = "WareneingangEinlagerung";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;

        private EnterEinkaufspreisViewModel einkaufspreisViewModelViewModel;
        private EnterSeriennummernViewModel enterSeriennummernViewModel;

        /// <summary>
        /// Returned by NavigateTo and used after a successful storing to go back to the article
        /// page for the next article.
        /// </summary>
        private Guid selectArtikelPageId;
        private SelectArtikelViewModel selectArtikelViewModel;

        private Guid selectBestellungOrLieferantPageId;
        private SelectBestellungOrLieferantViewModel selectBestellungOrLieferantViewModel;
        /// <summary>
        /// Holds the step that was waiting for the purchase-price popup until OnEinkaufswertEnterd
        /// runs it and clears it.
        /// </summary>
        private Action continueActionAfterPopupClosed;
        #endregion

        #region Constructors

        public WareneingangController(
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
            IPopupService popupService)
            : base(
                domainModelFactory: domainModelFactory,
                viewModelFactory: viewModelFactory,
                navigationService: navigationService,
                exceptionHandler: exceptionHandler,
                localizationProvider: localizationProvider,
                textBroadcastService: textBroadcastService,
                authorizationDomain: authorizationDomain,
                alertService: alertService,
                progressService: progressService,
                popupNavigationService: popupService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        #endregion

        #region Properties

        public Wareneingang CurrentWareneingang { get; private set; }

        #endregion

        #region Methods

        public override void Start()
        {
            base.Start();

            this.NavigateToSelectBestellungOrLieferant();
        }

        protected override void CreateDomainModel()
        {
            this.CurrentWareneingang = this.DomainModelFactory.CreateDomainModel<Wareneingang>();
        }

        protected override void DestroyDomainModel()
        {
            this.CurrentWareneingang = null;
        }

        /// <summary>
        /// Every subscription made here has a matching removal in UnRegisterEvents. Three of them
        /// sit on the storing request owned by the domain model.
        /// </summary>
        protected override void RegisterEvents()
        {
            this.CurrentWareneingang.OnBestellungOrLieferantSelected += this.CurrentWareneingang_OnBestellungOrLieferantSelected;
            this.CurrentWareneingang.OnArtikelSelected += this.CurrentWareneingang_OnArtikelSelected;
            this.CurrentWareneingang.OnUeberlieferung += this.CurrentWareneingang_OnUeberlieferung;
            this.CurrentWareneingang.OnSeriennummernEntered += this.CurrentWareneingang_OnSeriennummernEntered;
            this.CurrentWareneingang.OnBestellungOrLieferantAbgeschlossen += this.CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded += this.CurrentWareneingang_OnEinlagerungSucceeded;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnThrewException += this.CurrentWareneingang_OnEinlagerungThrewException;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged += this.CurrentWareneingang_OnEinlagerungIsRefreshingChanged;
            this.CurrentWareneingang.OnEnterEinkaufswert += this.OnEnterEinkaufswert;
            this.CurrentWareneingang.OnEinkaufswertEnterd += this.OnEinkaufswertEnterd;
        }

        /// <summary>
        /// Reads CurrentWareneingang without a null check, so it must run before DestroyDomainModel
        /// sets that property to null.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            this.CurrentWareneingang.OnBestellungOrLieferantSelected -= this.CurrentWareneingang_OnBestellungOrLieferantSelected;
            this.CurrentWareneingang.OnArtikelSelected -= this.CurrentWareneingang_OnArtikelSelected;
            this.CurrentWareneingang.OnUeberlieferung -= this.CurrentWareneingang_OnUeberlieferung;
            this.CurrentWareneingang.OnSeriennummernEntered -= this.CurrentWareneingang_OnSeriennummernEntered;
            this.CurrentWareneingang.OnBestellungOrLieferantAbgeschlossen -= this.CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded -= this.CurrentWareneingang_OnEinlagerungSucceeded;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnThrewException -= this.CurrentWareneingang_OnEinlagerungThrewException;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged -= this.CurrentWareneingang_OnEinlagerungIsRefreshingChanged;
            this.CurrentWareneingang.OnEnterEinkaufswert -= this.OnEnterEinkaufswert;
            this.CurrentWareneingang.OnEinkaufswertEnterd -= this.OnEinkaufswertEnterd;
        }

        private void CurrentWareneingang_OnEinlagerungIsRefreshingChanged(bool isRefreshing)
        {
            // A true value shows the progress dialog and a false value closes it, so each storing
            // run is covered by one show and one dismiss.
            if (isRefreshing)
            {
                this.ProgressService.Show(WareneingangController.ProgressDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(WareneingangController.ProgressDialogId);
            }
        }

        private void CurrentWareneingang_OnUeberlieferung(double neueMenge, double offen, double bestellt, Action callback)
        {
            var userOptions = this.AuthorizationDomain.UserState.Options;
            // Over-delivery is allowed without a prompt: a success message is broadcast and the
            // pending booking continues immediately through the callback.
            if (userOptions.IstUeberlieferungAllowed && userOptions.IstUeberlieferungNachfragen == false)
            {
                this.TextBroadcastService.Broadcast(
                    TextBroadcastType.Success,
                    this.LocalizationProvider.Localize("UeberlieferungAllowedOhneNachfragen"));
                callback.Invoke();
                return;
            }

            // Over-delivery is not allowed: an error is broadcast and the callback never runs, so
            // the quantity is not booked.
            if (userOptions.IstUeberlieferungAllowed == false)
            {
                this.TextBroadcastService.Broadcast(
                    TextBroadcastType.Error,
                    this.LocalizationProvider.Localize("UeberlieferungNotAllowed"));
                return;
            }

            // Example: bestellt 10, offen 4, neueMenge 6. That gives 6 already received, and summe
            // 2, which is the amount above the open quantity.
            double bereitsWareterhalten = bestellt - offen;
            double summe = neueMenge - offen;
            // Allowed but prompt required: the callback is handed to the alert as the accept
            // action, so the booking only goes on if the user accepts.
            this.AlertService.DisplayAlert(
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_Title"),
                this.LocalizationProvider.Localize(
                    "UeberlieferungNachfragen_Alert_Message",
                    bestellt,
                    bereitsWareterhalten,
                    summe),
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_AcceptButton"),
                callback,
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_CancelButton"));
        }

        private void CurrentWareneingang_OnEinlagerungSucceeded()
        {
            var result = this.CurrentWareneingang?.EinlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            // A null error list doesn't compare equal to zero here, so it takes the error branch.
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                // The success message is broadcast before ResetAfterEinlagerung and the page
                // change.
                this.BroadcastEinlagerungSuccess();
                this.CurrentWareneingang.ResetAfterEinlagerung();
                this.selectArtikelViewModel.Reset();
                // The serial-number view model exists only once a serial-tracked article has been
                // handled, hence the null check. The article view model is always created before
                // storing can happen.
                this.enterSeriennummernViewModel?.Reset();
                this.NavigationService.GoBackTo(this.selectArtikelPageId);
            }
            else
            {
                this.BroadcastEinlagerungError();
            }
        }

        private void BroadcastEinlagerungSuccess()
        {
            var result = this.CurrentWareneingang?.EinlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            var erfolgreichGelagert = this.LocalizationProvider.Localize(
                "Wareneingang_Einlagerung_Success",
                result.ErfolgreichGebuchteMenge,
                result.WarenLagerPlatzName);

            // The place name is formatted separately for speech, so the spoken text can differ
            // from the displayed one.
            var speechWarenLagerPlatzName = this.textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            var erfolgreichGelagertSpeech = this.LocalizationProvider.Localize(
                "Wareneingang_Einlagerung_Success_Speech",
                result.ErfolgreichGebuchteMenge,
                speechWarenLagerPlatzName);

            this.TextBroadcastService.Broadcast(
               TextBroadcastType.Success,
               erfolgreichGelagert,
               erfolgreichGelagertSpeech);
        }

        private void BroadcastEinlagerungError()
        {
            var result = this.CurrentWareneingang?.EinlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            // The message gets the booked quantity, the place name and the number of failed
            // article entries.
            var fehlerBeimEinlagern = this.LocalizationProvider.Localize(
                "Wareneingang_Einlagerung_FehlerBeimBuchen",
                result.ErfolgreichGebuchteMenge,
                result.WarenLagerPlatzName,
                result.FehlerBeiArtikelEingabe?.Count);

            this.TextBroadcastService.Broadcast(
                TextBroadcastType.Error,
                fehlerBeimEinlagern);
        }

        private void CurrentWareneingang_OnEinlagerungThrewException(Exception obj)
        {
            this.ExceptionHandler.HandleException(obj);
        }

        private void CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen()
        {
            // Resets the selection before going back, so the order or supplier page shows an empty
            // choice for the next receipt.
            this.selectBestellungOrLieferantViewModel.Reset();

            this.NavigationService.GoBackTo(this.selectBestellungOrLieferantPageId);
        }

        private void NavigateToSelectBestellungOrLieferant()
        {
            this.selectBestellungOrLieferantViewModel = this.ViewModelFactory.CreateViewModel<SelectBestellungOrLieferantViewModel>(this.CurrentWareneingang);
            this.selectBestellungOrLieferantViewModel.Reset();

            this.selectBestellungOrLieferantPageId = this.NavigateTo(
                "Wareneingang.SelectBestellungOrLieferant",
                this.selectBestellungOrLieferantViewModel,
                true);
        }

        private void NavigateToEnterSeriennummern()
        {
            this.enterSeriennummernViewModel = this.ViewModelFactory.CreateViewModel<EnterSeriennummernViewModel>(
                this.CurrentWareneingang);

            this.enterSeriennummernViewModel.Reset();

            this.NavigateTo(
                "Wareneingang.EnterSeriennummern",
                this.enterSeriennummernViewModel);
        }

        private void CurrentWareneingang_OnBestellungOrLieferantSelected()
        {
            this.NavigateToSelectArtikel();
        }

        private void CurrentWareneingang_OnArtikelSelected()
        {
            if (this.CurrentWareneingang.ArtikelInProcess.Artikel.IsSeriennummerverfolgung)
            {
                // Navigating first creates enterSeriennummernViewModel, which the lines below fill
                // in.
                this.NavigateToEnterSeriennummern();

                // A serial number already read from an EAN-128 code is put in and submitted
                // through ExecuteIfCan, so the user doesn't have to type it again.
                if (string.IsNullOrWhiteSpace(this.selectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128) == false)
                {
                    this.enterSeriennummernViewModel.Seriennummer = this.selectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128;
                    this.enterSeriennummernViewModel.SubmitSeriennummerCommand.ExecuteIfCan();
                }
            }
            else
            {
                this.NavigateToSelectLagerPlatz();
            }
        }

        private void CurrentWareneingang_OnSeriennummernEntered()
        {
            this.NavigateToSelectLagerPlatz();
        }

        private void NavigateToSelectLagerPlatz()
        {
            this.NavigateTo(
                "Wareneingang.SelectLagerPlatz",
                this.ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(
                    this.CurrentWareneingang));
        }

        private void NavigateToSelectArtikel()
        {
            this.selectArtikelViewModel = this.ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(
                this.CurrentWareneingang);
            this.selectArtikelViewModel.Reset();

            this.selectArtikelPageId = this.NavigateTo(
                "Wareneingang.SelectArtikel",
                this.selectArtikelViewModel);
        }

        private void OnEnterEinkaufswert(Action continueAction)
        {
            // With the purchase-price option set, the price popup is shown and the continuation is
            // kept until the price is entered. Without it, the flow goes on at once.
            if (this.AuthorizationDomain.UserState.Options.IstWeEkEingabe)
            {
                this.einkaufspreisViewModelViewModel = this.ViewModelFactory.CreateViewModel<EnterEinkaufspreisViewModel>(this.CurrentWareneingang);
                this.PopupNavigationService.DisplayPopup("Wareneingang.Einkaufspreis", this.einkaufspreisViewModelViewModel);

                this.continueActionAfterPopupClosed = continueAction;
            }
            else
            {
                continueAction?.Invoke();
            }
        }

        private void OnEinkaufswertEnterd(double ek)
        {
            // Runs the step saved by OnEnterEinkaufswert; when none was saved this does nothing.
            // The price is written to ArtikelInProcess after that step.
            this.continueActionAfterPopupClosed?.Invoke();

            if (this.CurrentWareneingang.ArtikelInProcess != null)
            {
                this.CurrentWareneingang.ArtikelInProcess.ArtikelInfo.EkNetto = ek;
            }

            this.PopupNavigationService.ClosePopup();
            // Cleared so that a later price entry can't run the same step a second time.
            this.continueActionAfterPopupClosed = null;
        }

        #endregion
    }
}
