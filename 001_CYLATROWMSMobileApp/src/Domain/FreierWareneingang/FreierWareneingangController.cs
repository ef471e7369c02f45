/*
 * Runs a free goods receipt on the mobile app. The flow goes from supplier selection, through an
 * optional choice among the supplier's open orders, to article selection, optional serial number
 * entry, storage location selection and posting. The controller does not hold the flow's data
 * itself. It reacts to events raised by the FreierWareneingang domain model and by two injected
 * service requests, and answers them by navigating pages, showing or dismissing progress dialogs
 * and broadcasting localized messages. Page ids captured when navigating to the supplier and
 * article pages are later used to jump back to them. RegisterEvents and UnRegisterEvents both
 * dereference CurrentWareneingang, so they need the model created by CreateDomainModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using SelectArtikelViewModel = CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang.SelectArtikelViewModel;
using EnterSeriennummernViewModel = CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang.EnterSeriennummernViewModel;
using SelectLagerPlatzViewModel = CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang.SelectLagerPlatzViewModel;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
    /// <summary>
    /// Process controller for the free goods receipt; the base class supplies the factories,
    /// navigation, progress, broadcast and popup services used below.
    /// </summary>
    public class FreierWareneingangController : ProcessController
    {
        /// <summary>
        /// Progress dialog shared by the open-order lookup and the order completion; each path
        /// dismisses it in both its success and its exception handler.
        /// </summary>
        const string ProgressDialogId = "FreierWareneingangProgress";
        /// <summary>
        /// Separate dialog for posting, shown and dismissed purely from the posting request's
        /// refresh state.
        /// </summary>
        const string EinlagerungProgressDialogId = "FreierWareneingangEinlagerung";

        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        private readonly IActionSheetService actionSheetService;
        private readonly ICompleteBestellungenServiceRequest completeBestellungenServiceRequest;
        private readonly IFindOffeneBestellungenServiceRequest findOffeneBestellungenServiceRequest;

        /// <summary>
        /// Set by NavigateToSelectArtikel and used by GoBackTo after a successful posting, so the
        /// user returns to article entry for the next item.
        /// </summary>
        private Guid selectArtikelPageId;
        /// <summary>
        /// Set by NavigateToSelectLieferant and used by NavigateBackToSelectLieferant to unwind the
        /// whole stack back to supplier selection.
        /// </summary>
        private Guid selectLieferantPageId;

        /// <summary>
        /// Replaced on every navigation to article selection; read without a null check in the
        /// article-selected and posting-succeeded handlers, which only fire after that page exists.
        /// </summary>
        private SelectArtikelViewModel selectArtikelViewModel;
        private EnterSeriennummernViewModel enterSeriennummernViewModel;
        private EnterEinkaufspreisViewModel einkaufspreisViewModelViewModel;

        /// <summary>
        /// Continuation handed in by OnEnterEinkaufswert while the purchase price popup is open;
        /// run and cleared in OnEinkaufswertEnterd.
        /// </summary>
        private Action continueActionAfterPopupClosed;

        public FreierWareneingangController(
            IDomainModelFactory domainModelFactory,
            IViewModelFactory viewModelFactory,
            INavigationService navigationService,
            IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            IPopupService popupNavigationService,
            ITextToSpeechFormatter textToSpeechFormatter,
            IActionSheetService actionSheetService,
            ICompleteBestellungenServiceRequest completeBestellungenServiceRequest,
            IFindOffeneBestellungenServiceRequest findOffeneBestellungenServiceRequest
        ) : base(
            domainModelFactory,
            viewModelFactory,
            navigationService,
            exceptionHandler,
            localizationProvider,
            textBroadcastService,
            authorizationDomain,
            alertService,
            progressService,
            popupNavigationService
        )
        {
            // Each extra dependency is checked here; the base constructor receives the shared
            // ones.
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
            this.actionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            this.completeBestellungenServiceRequest = completeBestellungenServiceRequest ?? throw new ArgumentNullException(nameof(completeBestellungenServiceRequest));
            this.findOffeneBestellungenServiceRequest = findOffeneBestellungenServiceRequest ?? throw new ArgumentNullException(nameof(findOffeneBestellungenServiceRequest));
        }

        public FreierWareneingang CurrentWareneingang { get; private set; }

        /// <summary>
        /// After the base start, the supplier page becomes the navigation root.
        /// </summary>
        public override void Start()
        {
            base.Start();
            NavigateToSelectLieferant();
        }

        protected override void CreateDomainModel()
        {
            CurrentWareneingang = DomainModelFactory.CreateDomainModel<FreierWareneingang>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentWareneingang = null;
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnRegisterEvents. The two service
        /// requests are injected rather than owned by the domain model, so registering twice
        /// without unregistering would make their handlers fire twice per result.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentWareneingang.OnArtikelSelected += CurrentWareneingang_OnArtikelSelected;
            CurrentWareneingang.OnSeriennummernEntered += CurrentWareneingang_OnSeriennummernEntered;

            CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
            CurrentWareneingang.EinlagerungServiceRequest.OnThrewException += EinlagerungServiceRequest_OnThrewException;
            CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged += EinlagerungServiceRequest_OnIsRefreshingChanged;

            CurrentWareneingang.Complete += Complete;
            CurrentWareneingang.CompleteAndStayPartially += CompleteAndStayPartially;

            CurrentWareneingang.Continue += Continue;

            CurrentWareneingang.NavigateBackToSelectLieferant += NavigateBackToSelectLieferant;
            CurrentWareneingang.OnEnterEinkaufswert += OnEnterEinkaufswert;
            CurrentWareneingang.OnEinkaufswertEnterd += OnEinkaufswertEnterd;

            completeBestellungenServiceRequest.OnSucceeded += CompleteBestellungenServiceRequest_OnSucceeded;
            completeBestellungenServiceRequest.OnThrewException += CompleteBestellungenServiceRequest_OnThrewException;

            findOffeneBestellungenServiceRequest.OnSucceeded += OffeneBestellungenServiceRequest_OnSucceeded;
            findOffeneBestellungenServiceRequest.OnThrewException += OffeneBestellungenServiceRequest_OnThrewException;
        }

        protected override void UnRegisterEvents()
        {
            CurrentWareneingang.OnArtikelSelected -= CurrentWareneingang_OnArtikelSelected;
            CurrentWareneingang.OnSeriennummernEntered -= CurrentWareneingang_OnSeriennummernEntered;

            CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
            CurrentWareneingang.EinlagerungServiceRequest.OnThrewException -= EinlagerungServiceRequest_OnThrewException;
            CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged -= EinlagerungServiceRequest_OnIsRefreshingChanged;

            CurrentWareneingang.Complete -= Complete;
            CurrentWareneingang.CompleteAndStayPartially -= CompleteAndStayPartially;

            CurrentWareneingang.Continue -= Continue;

            CurrentWareneingang.NavigateBackToSelectLieferant -= NavigateBackToSelectLieferant;
            CurrentWareneingang.OnEnterEinkaufswert -= OnEnterEinkaufswert;
            CurrentWareneingang.OnEinkaufswertEnterd -= OnEinkaufswertEnterd;

            completeBestellungenServiceRequest.OnSucceeded -= CompleteBestellungenServiceRequest_OnSucceeded;
            completeBestellungenServiceRequest.OnThrewException -= CompleteBestellungenServiceRequest_OnThrewException;

            findOffeneBestellungenServiceRequest.OnSucceeded -= OffeneBestellungenServiceRequest_OnSucceeded;
            findOffeneBestellungenServiceRequest.OnThrewException -= OffeneBestellungenServiceRequest_OnThrewException;
        }

        /// <summary>
        /// Mirrors the posting request's busy flag onto the posting progress dialog.
        /// </summary>
        private void EinlagerungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(EinlagerungProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(EinlagerungProgressDialogId);
            }
        }

        private void CurrentWareneingang_OnSeriennummernEntered()
            => NavigateToSelectLagerPlatz();

        /// <summary>
        /// A serial-tracked article goes to serial number entry; any other article, or a missing
        /// ArtikelInProcess (the ?? false), goes straight to storage location selection.
        /// </summary>
        private void CurrentWareneingang_OnArtikelSelected()
        {
            if (CurrentWareneingang.ArtikelInProcess?.Artikel.IsSeriennummerverfolgung ?? false)
            {
                NavigateToEnterSeriennummern();

                // When the scanned EAN-128 code already carried a serial number, it is copied into
                // the freshly created serial view model and submitted at once, which skips manual
                // entry.
                if (!string.IsNullOrWhiteSpace(selectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128))
                {
                    enterSeriennummernViewModel.Seriennummer = selectArtikelViewModel.ArtikelEingabe.SeriennummerFromEan128;
                    enterSeriennummernViewModel.SubmitSeriennummerCommand.ExecuteIfCan();
                }
            }
            else
            {
                NavigateToSelectLagerPlatz();
            }
        }

        private void EinlagerungServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        /// <summary>
        /// Posting counts as fully successful only when FehlerBeiArtikelEingabe exists and is
        /// empty. A null list makes the comparison null == 0, which is false, so it takes the error
        /// branch just like a list with errors.
        /// </summary>
        private void EinlagerungServiceRequest_OnSucceeded()
        {
            var result = CurrentWareneingang?.EinlagerungServiceRequest?.Result;

            if (result == null)
            {
                return;
            }

            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                BroadcastEinlagerungSuccess();
                // Model and view models are reset before going back so the article page starts
                // empty for the next item.
                CurrentWareneingang.ResetAfterEinlagerung();

                selectArtikelViewModel.Reset();
                // Null-conditional because serial entry is only visited for serial-tracked
                // articles.
                enterSeriennummernViewModel?.Reset();

                // Pops back to the article page saved in NavigateToSelectArtikel, discarding the
                // serial and storage location pages above it.
                NavigationService.GoBackTo(selectArtikelPageId);
            }
            else
            {
                BroadcastEinlagerungError();
            }
        }

        /// <summary>
        /// Builds two texts from the same result: a display text with the booked quantity and
        /// location name, and a speech text where the location name is first run through the
        /// text-to-speech formatter.
        /// </summary>
        private void BroadcastEinlagerungSuccess()
        {
            var result = CurrentWareneingang?.EinlagerungServiceRequest?.Result;

            if (result == null)
            {
                return;
            }

            var text = LocalizationProvider.Localize("FreierWareneingang_Einlagerung_Success",
                result.ErfolgreichGebuchteMenge,
                result.WarenLagerPlatzName);

            var speech = textToSpeechFormatter.FormatLagerplatz(result.WarenLagerPlatzName);
            var textToSpeech = LocalizationProvider.Localize("FreierWareneingang_Einlagerung_Success_Speech",
                result.ErfolgreichGebuchteMenge,
                speech);

            TextBroadcastService.Broadcast(TextBroadcastType.Success, text, textToSpeech);
        }

        /// <summary>
        /// The error text also reports the number of failed article entries; with a null list that
        /// argument is null.
        /// </summary>
        private void BroadcastEinlagerungError()
        {
            var result = CurrentWareneingang?.EinlagerungServiceRequest?.Result;

            if (result == null)
            {
                return;
            }

            var text = LocalizationProvider.Localize("FreierWareneingang_Einlagerung_FehlerBeimBuchen",
                result.ErfolgreichGebuchteMenge,
                result.WarenLagerPlatzName,
                result.FehlerBeiArtikelEingabe?.Count);

            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        /// <summary>
        /// replaceRoot makes the supplier page the bottom of the stack, which is what
        /// GoBackTo(selectLieferantPageId) later returns to.
        /// </summary>
        private void NavigateToSelectLieferant()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectLieferantViewModel>(CurrentWareneingang);
            viewModel.Reset();

            selectLieferantPageId = NavigateTo("FreierWareneingang.SelectLieferant", viewModel, replaceRoot: true);
        }

        private void NavigateToSelectLagerPlatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentWareneingang);

            NavigateTo("Wareneingang.SelectLagerPlatz", viewModel);
        }

        /// <summary>
        /// A new view model per visit; the field keeps the latest one for the handlers that read
        /// ArtikelEingabe and call Reset.
        /// </summary>
        private void NavigateToSelectArtikel()
        {
            selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentWareneingang);
            selectArtikelViewModel.Reset();

            selectArtikelPageId = NavigateTo("FreierWareneingang.SelectArtikel", selectArtikelViewModel);
        }

        private void NavigateToEnterSeriennummern()
        {
            enterSeriennummernViewModel = ViewModelFactory.CreateViewModel<EnterSeriennummernViewModel>(CurrentWareneingang);
            enterSeriennummernViewModel.Reset();

            NavigateTo("Wareneingang.EnterSeriennummern", enterSeriennummernViewModel);
        }

        /// <summary>
        /// A supplier key above zero triggers a lookup of that supplier's open orders, and the
        /// result decides the next page. A key of zero or below goes straight to article selection
        /// without an order.
        /// </summary>
        private void Continue()
        {
            if (CurrentWareneingang.Lieferant.Key > 0)
            {
                ProgressService.Show(ProgressDialogId);

                findOffeneBestellungenServiceRequest.LieferanktKey = CurrentWareneingang.Lieferant.Key;
                findOffeneBestellungenServiceRequest.Refresh();
            }
            else
            {
                NavigateToSelectArtikel();
            }
        }

        /// <summary>
        /// Completes the order whose key is stored on the model; the progress dialog is closed by
        /// whichever completion handler fires.
        /// </summary>
        private void Complete()
        {
            ProgressService.Show(ProgressDialogId);

            completeBestellungenServiceRequest.LieferantenBestellungKey = CurrentWareneingang.LieferantBestellungKey;
            completeBestellungenServiceRequest.Refresh();
        }

        /// <summary>
        /// Partial completion makes no service call; it only announces the order number and returns
        /// to supplier selection, resetting the order data.
        /// </summary>
        private void CompleteAndStayPartially()
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Success, LocalizationProvider.Localize("FreierWareneingang_Complete_Partially", CurrentWareneingang.LieferantBestellungNr));

            NavigateBackToSelectLieferant();
        }

        private void CompleteBestellungenServiceRequest_OnThrewException(Exception obj)
        {
            ProgressService.Dismiss(ProgressDialogId);
            ExceptionHandler.HandleException(obj);
        }

        private void CompleteBestellungenServiceRequest_OnSucceeded()
        {
            ProgressService.Dismiss(ProgressDialogId);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, LocalizationProvider.Localize("FreierWareneingang_Complete", CurrentWareneingang.LieferantBestellungNr));

            NavigateBackToSelectLieferant();
        }

        /// <summary>
        /// Only an exception of exactly type NotFoundException (subclasses do not match) is treated
        /// as no open orders and continues to article selection. All other exceptions go to the
        /// exception handler.
        /// </summary>
        private void OffeneBestellungenServiceRequest_OnThrewException(Exception exception)
        {
            ProgressService.Dismiss(ProgressDialogId);

            if (exception.GetType() == typeof(NotFoundException))
            {
                NavigateToSelectArtikel();
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Offers one action sheet button per open order, plus a button for a new order and a
        /// cancel button.
        /// </summary>
        private void OffeneBestellungenServiceRequest_OnSucceeded()
        {
            ProgressService.Dismiss(ProgressDialogId);

            var buttons = new List<ActionSheetButton>();

            foreach (var findOffeneBestellungResult in findOffeneBestellungenServiceRequest.ResultList)
            {
                // Button text is the order number followed by the creation time in short date and
                // long time format. The foreach variable is fresh per iteration, so each lambda
                // selects its own order.
                buttons.Add(new ActionSheetButton($"{findOffeneBestellungResult.BestellNr}, {findOffeneBestellungResult.Erstellt:d} {findOffeneBestellungResult.Erstellt:T}", () => SelectBestellung(findOffeneBestellungResult.Key, findOffeneBestellungResult.BestellNr)));
            }

            // Key 0 with a null number marks work without an existing order.
            buttons.Add(new ActionSheetButton(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_NewBestellung"), () => SelectBestellung(0, null)));

            actionSheetService.DisplayActionSheet(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_Title"), new ActionSheetButton(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_Cancel")), null, buttons.ToArray());
        }

        /// <summary>
        /// Stores the chosen order, or 0/null for a new one, then moves on to article selection.
        /// </summary>
        private void SelectBestellung(int lieferantBestellungKey, string lieferantBestellungNr)
        {
            CurrentWareneingang.LieferantBestellungKey = lieferantBestellungKey;
            CurrentWareneingang.LieferantBestellungNr = lieferantBestellungNr;

            NavigateToSelectArtikel();
        }

        /// <summary>
        /// Clears the order selection on the model before unwinding, so the next supplier starts
        /// without an order.
        /// </summary>
        private void NavigateBackToSelectLieferant()
        {
            CurrentWareneingang.ResetLieferantBestellung();
            NavigationService.GoBackTo(selectLieferantPageId);
        }

        /// <summary>
        /// The purchase price popup appears only when the user's IstWeEkEingabe option is set, and
        /// the continuation waits until the price is entered. Otherwise the continuation runs
        /// immediately and no price is asked for.
        /// </summary>
        private void OnEnterEinkaufswert(Action continueAction)
        {
            if (AuthorizationDomain.UserState.Options.IstWeEkEingabe)
            {
                einkaufspreisViewModelViewModel = ViewModelFactory.CreateViewModel<EnterEinkaufspreisViewModel>(CurrentWareneingang);

                PopupNavigationService.DisplayPopup("Wareneingang.Einkaufspreis", einkaufspreisViewModelViewModel);
                continueActionAfterPopupClosed = continueAction;
            }
            else
            {
                continueAction?.Invoke();
            }
        }

        /// <summary>
        /// Runs the stored continuation first, then writes the entered value to the current
        /// article's EkNetto if an article is in process, and closes the popup.
        /// </summary>
        private void OnEinkaufswertEnterd(double ek)
        {
            continueActionAfterPopupClosed?.Invoke();

            if (CurrentWareneingang.ArtikelInProcess != null)
            {
                CurrentWareneingang.ArtikelInProcess.ArtikelInfo.EkNetto = ek;
            }

            PopupNavigationService.ClosePopup();
            // Cleared so a later price event cannot run the same continuation again.
            continueActionAfterPopupClosed = null;
        }
    }
}
