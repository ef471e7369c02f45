/*
 * Drives the stock-taking flow on one InventurDomain instance and turns its events into
 * navigation. Start makes the inventory selection page the root. Starting an inventory opens the
 * storage place list, choosing a place opens the article count page, and finishing a count returns
 * to the place list. When the domain reports the last place counted, an alert asks whether to mark
 * the inventory as counted, and once the domain reports that, the flow returns to the inventory
 * selection. Each of the three service requests (start, place selection, article save) is wired to
 * its own progress dialog and to the shared exception handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Inventur;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    public class InventurController : ProcessController
    {
        /// <summary>
        /// Each service request gets its own progress dialog id, so the Show and Dismiss calls
        /// raised by one request are paired with each other and not with another request's dialog.
        /// </summary>
        private const string StartProgressDialogId = "InventurController.Start";
        private const string SelectLagerPlatzProgressDialogId = "InventurController.SelectLagerPlatz";
        private const string SaveArtikelProgressDialogId = "InventurController.SaveArtikel";
        /// <summary>
        /// Ids returned by NavigateTo for the two list pages; GoBackTo uses them to return to an
        /// existing page instead of pushing a new one.
        /// </summary>
        private Guid selectInventurPageId;
        private Guid selectLagerPlatzPageId;
        /// <summary>
        /// Kept so the pages can be reset when the flow returns to them; null until the page is
        /// first created, which the ?. calls in the handlers allow for.
        /// </summary>
        private SelectLagerPlatzViewModel selectLagerPlatzViewModel;
        private SelectInventurViewModel selectInventurViewModel;

        public InventurController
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
            IPopupService popupNavigationService
        ) : base(domainModelFactory,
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
        }

        /// <summary>
        /// Set by CreateDomainModel and cleared by DestroyDomainModel; every event wiring and
        /// handler below dereferences it, so it must be non-null while events are registered.
        /// </summary>
        public InventurDomain CurrentInventur { get; private set; }

        public override void Start()
        {
            base.Start();
            // Passing true replaces the navigation root, so the inventory selection becomes the
            // bottom page of the stack.
            NavigateToSelectInventur(true);
        }

        #region [ Base ProcessController ]

        protected override void CreateDomainModel()
        {
            CurrentInventur = DomainModelFactory.CreateDomainModel<InventurDomain>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentInventur = null;
        }

        /// <summary>
        /// Wires each request's exception and progress events plus the domain's flow events; the
        /// flow events are what move the user between pages.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentInventur.StartInventurServiceRequest.OnThrewException += StartInventurServiceRequest_OnThrewException;
            CurrentInventur.StartInventurServiceRequest.OnIsRefreshingChanged += StartInventurServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnInventurStarted += CurrentInventur_OnInventurStarted;

            CurrentInventur.SelectLagerPlatzServiceRequest.OnThrewException += SelectLagerPlatzServiceRequest_OnThrewException;
            CurrentInventur.SelectLagerPlatzServiceRequest.OnIsRefreshingChanged += SelectLagerPlatzServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnLagerplatzSelected += CurrentInventur_OnLagerplatzSelected;

            CurrentInventur.SaveArtikelServiceRequest.OnThrewException += SaveArtikelServiceRequest_OnThrewException;
            CurrentInventur.SaveArtikelServiceRequest.OnIsRefreshingChanged += SaveArtikelServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnCountArtikelDone += CurrentInventur_OnCountArtikelDone;
            CurrentInventur.OnInventurSetGezaehlt += CurrentInventur_OnInventurSetGezaehlt;
        }

        /// <summary>
        /// Must mirror RegisterEvents exactly and must run before DestroyDomainModel nulls
        /// CurrentInventur, otherwise the first line throws a NullReferenceException.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            CurrentInventur.StartInventurServiceRequest.OnThrewException -= StartInventurServiceRequest_OnThrewException;
            CurrentInventur.StartInventurServiceRequest.OnIsRefreshingChanged -= StartInventurServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnInventurStarted -= CurrentInventur_OnInventurStarted;

            CurrentInventur.SelectLagerPlatzServiceRequest.OnThrewException -= SelectLagerPlatzServiceRequest_OnThrewException;
            CurrentInventur.SelectLagerPlatzServiceRequest.OnIsRefreshingChanged -= SelectLagerPlatzServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnLagerplatzSelected -= CurrentInventur_OnLagerplatzSelected;

            CurrentInventur.SaveArtikelServiceRequest.OnThrewException -= SaveArtikelServiceRequest_OnThrewException;
            CurrentInventur.SaveArtikelServiceRequest.OnIsRefreshingChanged -= SaveArtikelServiceRequest_OnIsRefreshingChanged;
            CurrentInventur.OnCountArtikelDone -= CurrentInventur_OnCountArtikelDone;
            CurrentInventur.OnInventurSetGezaehlt -= CurrentInventur_OnInventurSetGezaehlt;
        }

        #endregion

        #region [ Events ]

        /// <summary>
        /// After the inventory is marked counted, the selection page is reset and the stack is
        /// unwound back to it; a new page is created only if GoBackTo cannot find that page.
        /// </summary>
        private void CurrentInventur_OnInventurSetGezaehlt()
        {
            selectInventurViewModel?.Reset();
            NavigateToSelectInventur(false);
        }

        /// <summary>
        /// Resets and returns to the storage place list after an article count; when the domain
        /// reports the last place counted, the user is asked whether to mark the whole inventory as
        /// counted.
        /// </summary>
        private void CurrentInventur_OnCountArtikelDone(bool lastPlatzGezaehlt)
        {
            selectLagerPlatzViewModel?.Reset();
            NavigateToSelectLagerPlatz();
            if (lastPlatzGezaehlt)
            {
                DisplayGezahltInventurAlert();
            }
        }

        private void DisplayGezahltInventurAlert()
        {
            var title = LocalizationProvider.Localize("Inventur_GezaehltAlert_Title");
            var message = LocalizationProvider.Localize("Inventur_GezaehltAlert_Message");
            var acceptButton = LocalizationProvider.Localize("Inventur_GezaehltAlert_Accept");
            var cancelButton = LocalizationProvider.Localize("Inventur_GezaehltAlert_Cancel");
            // Only the accept button runs SetInventurGezaehlt; cancel leaves the inventory open on
            // the place list.
            AlertService.DisplayAlert(title, message, acceptButton, () => { CurrentInventur.SetInventurGezaehlt(); }, cancelButton);
        }

        private void CurrentInventur_OnInventurStarted()
        {
            NavigateToSelectLagerPlatz();
        }

        private void CurrentInventur_OnLagerplatzSelected()
        {
            NavigateToCountArtikel();
        }

        /// <summary>
        /// The progress dialog follows the request's refreshing flag: shown when it turns true,
        /// dismissed when it turns false.
        /// </summary>
        private void StartInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(StartProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(StartProgressDialogId);
            }
        }

        /// <summary>
        /// Failures go to the shared exception handler; no reset or navigation happens here, so the
        /// user stays on the current page.
        /// </summary>
        private void StartInventurServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void SelectLagerPlatzServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(SelectLagerPlatzProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(SelectLagerPlatzProgressDialogId);
            }
        }

        private void SelectLagerPlatzServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void SaveArtikelServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(SaveArtikelProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(SaveArtikelProgressDialogId);
            }
        }

        private void SaveArtikelServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        #endregion

        #region [ Navigation ]

        private void NavigateToSelectInventur(bool replaceRoot)
        {
            // With replaceRoot false the existing page is reused if GoBackTo finds it; with true a
            // fresh view model always replaces the root, as on Start.
            if (!replaceRoot && NavigationService.GoBackTo(selectInventurPageId))
            {
                return;
            }

            selectInventurViewModel = ViewModelFactory.CreateViewModel<SelectInventurViewModel>(CurrentInventur);
            selectInventurPageId = NavigateTo("Inventur.SelectInventur", selectInventurViewModel, replaceRoot);
        }

        private void NavigateToSelectLagerPlatz()
        {
            // A new place page and view model are created only when GoBackTo returns false.
            if (NavigationService.GoBackTo(selectLagerPlatzPageId))
            {
                return;
            }

            selectLagerPlatzViewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentInventur);
            selectLagerPlatzPageId = NavigateTo("Inventur.SelectLagerPlatz", selectLagerPlatzViewModel);
        }

        private void NavigateToCountArtikel()
        {
            // Marks the domain as having no unsaved changes before the count page opens; the count
            // page gets a fresh view model on every place selection and its page id is not kept.
            CurrentInventur.AllChangesSaved = true;
            NavigateTo("Inventur.CountArtikel", ViewModelFactory.CreateViewModel<CountArtikelViewModel>(CurrentInventur));
        }

        #endregion
    }
}
