/*
 * Abstract base that gives each process a fixed lifecycle around a domain model and its event
 * handlers, plus the services subclasses share. Start creates the model and attaches handlers,
 * Pause detaches them, and Resume attaches them again. Terminate and Finish detach the handlers,
 * destroy the model and tell listeners through OnTerminated or OnFinished. Subclasses supply the
 * four abstract steps, and NavigateTo forwards to the navigation service with this controller
 * passed along.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public abstract class ProcessController : IProcessController
    {
        protected ProcessController(
            IDomainModelFactory domainModelFactory,
            IViewModelFactory viewModelFactory,
            INavigationService navigationService,
            IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            IPopupService popupNavigationService)
        {
            ViewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            DomainModelFactory = domainModelFactory ?? throw new ArgumentNullException(nameof(domainModelFactory));
            NavigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            ExceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            TextBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            AuthorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));
            AlertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            ProgressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            PopupNavigationService = popupNavigationService ?? throw new ArgumentNullException(nameof(popupNavigationService));
        }

        public event Action<IProcessController, object> OnFinished;
        public event Action<IProcessController> OnTerminated;

        /// <summary>
        /// Called by Start before RegisterEvents, which attaches to the model created here.
        /// </summary>
        protected abstract void CreateDomainModel();

        protected abstract void DestroyDomainModel();

        protected abstract void RegisterEvents();

        protected abstract void UnRegisterEvents();

        protected IViewModelFactory ViewModelFactory { get; }

        protected IDomainModelFactory DomainModelFactory { get; }

        protected INavigationService NavigationService { get; }

        protected IPopupService PopupNavigationService { get; }

        protected ILocalizationProvider LocalizationProvider { get; }

        protected ITextBroadcastService TextBroadcastService { get; }

        protected IAuthorizationDomain AuthorizationDomain { get; }

        protected IAlertService AlertService { get; }

        protected IExceptionHandler ExceptionHandler { get; }

        protected IProgressService ProgressService { get; }

        public virtual void Start()
        {
            // UnRegisterEvents runs before RegisterEvents so a repeated Start does not attach
            // handlers twice.
            CreateDomainModel();
            UnRegisterEvents();
            RegisterEvents();
        }

        public virtual void Pause()
        {
            UnRegisterEvents();
        }

        public virtual void Resume()
        {
            // Same detach-then-attach pair as Start, so Resume without a preceding Pause still
            // leaves each handler attached once.
            UnRegisterEvents();
            RegisterEvents();
        }

        public virtual void Terminate()
        {
            // Handlers are removed before the model is destroyed, because UnRegisterEvents reads
            // the model to detach from it.
            UnRegisterEvents();
            DestroyDomainModel();
            OnTerminated?.Invoke(this);
        }

        public virtual void Finish(object result)
        {
            // Same teardown as Terminate, but listeners receive the result through OnFinished.
            UnRegisterEvents();
            DestroyDomainModel();
            OnFinished?.Invoke(this, result);
        }

        protected Guid NavigateTo(string pageKey, BaseViewModel viewModel, bool replaceRoot = false, Guid? insertAfterPageId = null)
        {
            // Passes this controller as the first argument; the returned Guid is the value
            // NavigationService produces.
            return NavigationService.NavigateTo(this, pageKey, viewModel, replaceRoot, insertAfterPageId);
        }
    }
}
