using AutoMapper;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Tracks one navigation stack of page containers and maps page keys to container types; stack
    /// and key map are each guarded by locking on the collection itself.
    /// </summary>
    public class NavigationService : INavigationService, IPageMapper
    {
        private readonly IAnalyticsService analyticsService;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly IViewModelContainerPresenter viewModelContainerPresenter;
        private readonly Dictionary<string, Type> containerTypesByKey = new Dictionary<string, Type>();
        /// <summary>
        /// Last element is the current page; index 0 is the root. Every entry carries a non-null
        /// view model, page and process controller.
        /// </summary>
        private readonly List<NavigationServiceInstanceContainer> stack = new List<NavigationServiceInstanceContainer>();
        private IProcessController navigatingProcessController;

        /// <summary>
        /// Having more than one navigation stack is not implemented
        /// </summary>
        /// <param name="viewModelContainerPresenter">Presents the pages</param>
        /// <param name="analyticsService">Analytics service to track used screens</param>
        /// <param name="mainThreadDispatcher">Invokes actions in main thread</param>
        public NavigationService(IViewModelContainerPresenter viewModelContainerPresenter, IAnalyticsService analyticsService, IMainThreadDispatcher mainThreadDispatcher)

        {
            this.analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            this.viewModelContainerPresenter = viewModelContainerPresenter ?? throw new ArgumentNullException(nameof(viewModelContainerPresenter));
        }

        /// <summary>
        /// Event, when last page with hosting process controller got removed from stack
        /// </summary>
        public event Action<IProcessController> OnProcessControllerRemoved;

        public string CurrentPageKey
        {
            get
            {
                lock (stack)
                    return stack.LastOrDefault()?.PageKey;
            }
        }
        public BaseViewModel CurrentNavigationTarget { get; private set; }
        /// <summary>
        /// Gets the last time a GoBack or NavigateTo method was called.
        /// </summary>
        /// <value>
        /// The last navigation time.
        /// </value>
        public DateTime LastNavigationTime { get; private set; }

        /// <summary>
        /// Returns the IViewModelContainer for the given pagekey providing this <see cref="IViewModelContainer"/>
        /// </summary>
        /// <param name="pageKey">Key of the page to create</param>
        /// <param name="viewModel">ViewModel to insert into container</param>
        /// <returns>An <see cref="IViewModelContainer"/> implementation</returns>
        public IViewModelContainer GetPageByKey(string pageKey, BaseViewModel viewModel)
        {
            // Creates a fresh container instance on every call, so the registered type needs a
            // public parameterless constructor.
            lock (containerTypesByKey)
            {
                if (containerTypesByKey.ContainsKey(pageKey))
                {
                    var page = (IViewModelContainer)Activator.CreateInstance(containerTypesByKey[pageKey]);
                    page.CoreViewModel = viewModel;
                    return page;
                }
                else
                {
                    // Thrown for any unregistered key, including keys registered only after this
                    // call.
                    throw new ArgumentException($"No such page: {pageKey}. Did you forget to call NavigationService.RegisterPage?", nameof(pageKey));
                }
            }
        }

        /// <summary>
        /// Navigates to a specific page in the provided process.
        /// </summary>
        /// <param name="processController">Controller of the process</param>
        /// <param name="pageKey">Key of the page to show. Note: You need to register a page for this key before! Use <see cref="IPageMapper"/> interface.</param>
        /// <param name="viewModel">ViewModel to insert into page</param>
        /// <param name="replaceRoot">Replaces the root item in the navigation stack with this <paramref name="viewModel"/></param>
        /// <returns>Id of the new viewmodel. NEEDED, BECAUSE WE CANNOT USE 'RETURN TO SPECIFIC PAGE' WITHOUT!</returns>
        public Guid NavigateTo(IProcessController processController, string pageKey, BaseViewModel viewModel, bool replaceRoot = false, Guid? insertAfterPageId = null)
        {
            // The id is returned before the dispatched work may have run, so callers can hold an
            // id that never reaches the stack if the clear or removal below refuses.
            var contentId = Guid.NewGuid();
            LastNavigationTime = DateTime.Now;

            mainThreadDispatcher.Invoke(() =>
            {
                var page = GetPageByKey(pageKey, viewModel);
                // ClearStack stops at the first view model that refuses disposal, so the stack can
                // be left partly cleared and the navigation is then dropped; the presenter is told
                // about the containers actually removed.
                // The controller that replaces the root keeps running: clearing its own pages does not
                // remove it.
                navigatingProcessController = processController;
                var countBefore = stack.Count;
                bool cleared = !replaceRoot || ClearStack();
                navigatingProcessController = null;
                if (!cleared)
                {
                    var removedCount = countBefore - stack.Count;
                    if (removedCount > 0)
                    {
                        viewModelContainerPresenter.GoBack(removedCount);
                    }
                    if (viewModelContainerPresenter?.IsMenuOverlayPresented() == true)
                    {
                        viewModelContainerPresenter.CloseMenu();// Needed when clearstack not working. Should never happen
                    }
                    return;
                }
                // Stays 0 when no insert point is given, so ShowPage simply pushes on top.
                var stackStepsBack = 0;
                if (insertAfterPageId != null)
                {
                    // Returns -1 for an unknown id; the loop in RemoveLastInstanceContainers then
                    // runs zero times and the page is pushed on top as usual.
                    stackStepsBack = GetStepsToGoBackTo(insertAfterPageId.Value);
                    if (!RemoveLastInstanceContainers(stackStepsBack))
                        return;
                }
                // Set before the page appears; cleared again by the appearing handler.
                CurrentNavigationTarget = viewModel;
                AddInstanceContainer(processController, pageKey, viewModel, contentId, page);
                analyticsService.TrackPage(pageKey);

                // Root replacement goes to SetRootPage after the whole stack was cleared, so the
                // new container is the only entry.
                if (replaceRoot)
                {
                    viewModelContainerPresenter.SetRootPage(page);
                }
                else
                {
                    // Example: stack A,B,C with insertAfterPageId of A gives 2; B and C are
                    // removed and the presenter drops two pages while showing the new one.
                    viewModelContainerPresenter.ShowPage(page, stackStepsBack);
                }
            });

            return contentId;
        }

        /// <summary>
        /// Gets the current view model.
        /// </summary>
        public BaseViewModel GetCurrentViewModel()
        {
            BaseViewModel viewModel = null;

            lock (stack)
            {
                if (stack.Any())
                    viewModel = stack.Last().ViewModel;
            }

            return viewModel;
        }

        /// <summary>
        /// Gets the current view model id.
        /// </summary>
        public Guid GetCurrentViewModelId()
        {
            Guid id = default(Guid);

            lock (stack)
            {
                if (stack.Any())
                    id = stack.Last().Id;
            }

            return id;
        }

        public IProcessController GetCurrentProcessController()
        {
            IProcessController processController = null;

            lock (stack)
            {
                if (stack.Any())
                    processController = stack.Last().ProcessController;
            }

            return processController;
        }
        /// <summary>
        /// Gibt an ob das MenueOverlay angezeigt wird
        /// </summary>
        /// <returns><c>true</c> wenn MenueOverlay angezeigt wird, <c>false</c> wenn MenueOverlay nicht angezeigt wird oder nicht unterstützt wird</returns>
        public bool IsMenuOverlayPresented()
        {
            if (viewModelContainerPresenter == null)
            {
                return false;
            }

            return viewModelContainerPresenter.IsMenuOverlayPresented();
        }

        /// <summary>
        /// Removes the last pages on the stack from the navigation stack.
        /// </summary>
        /// <param name="count">The count of pages to be removed. Must be at least 1 and smaller than the count of items on stack.</param>
        public void GoBack(int count = 1)
        {
            LastNavigationTime = DateTime.Now;

            // The range checks use the stack count under the lock, so at least the root page
            // always remains.
            lock (stack)
            {
                if (count < 1)
                    throw new ArgumentOutOfRangeException(nameof(count), $"Count ({count}) has to be >= 1");
                // Example: with 3 pages the largest allowed count is 2, leaving only the root.
                if (count >= stack.Count)
                    throw new ArgumentOutOfRangeException(nameof(count), $"Count ({count}) has to be < stack count ({stack.Count})");

                // Removal may stop midway when a view model refuses disposal; the presenter is
                // then told only about the containers actually removed.
                var countBefore = stack.Count;
                RemoveLastInstanceContainers(count);
                var removedCount = countBefore - stack.Count;
                if (removedCount > 0)
                {
                    mainThreadDispatcher.Invoke(() =>
                    {
                        // Runs after removal, so CurrentPageKey is the page now on top.
                        analyticsService.TrackPage(CurrentPageKey);
                        viewModelContainerPresenter.GoBack(removedCount);
                    });
                }
            }
        }
        /// <summary>
        /// Removes the last page(s) from the navigation stack, up until the pageId.
        /// </summary>
        /// <param name="pageId">The page to return to. PageId is the contentId created by <see cref="NavigateTo" />.</param>
        /// <returns>Returns <c>true</c> if the page is contained in the stack and is navigated to. <c>false</c> otherwise.</returns>
        public bool GoBackTo(Guid pageId)
        {
            lock (stack)
            {
                var stepsBack = GetStepsToGoBackTo(pageId);
                if (stepsBack < 0)
                {
                    return false;
                }

                // Zero steps means the page is already on top; nothing is removed.
                if (stepsBack < 1)
                {
                    return true;
                }
                GoBack(stepsBack);

                return true;
            }
        }

        /// <summary>
        /// Registers a page with a key, so that the <see cref="NavigationService" /> can later resolve this page from a key.
        /// </summary>
        /// <param name="pageKey">The page key to register.</param>
        /// <param name="containerType">The container type to register.</param>
        public void RegisterPage(string pageKey, Type containerType)
        {
            lock (containerTypesByKey)
            {
                // Registering an existing key replaces its type instead of throwing.
                if (containerTypesByKey.ContainsKey(pageKey))
                    containerTypesByKey[pageKey] = containerType;
                else
                    containerTypesByKey.Add(pageKey, containerType);
            }
        }
        /// <summary>
        /// Returns if it is possible to navigate to the previous view model
        /// </summary>
        /// <returns><c>true</c> if is possible, <c>false</c> otherwise.</returns>
        public bool CanGoBack()
        {
            var can = false;

            lock (stack)
            {
                // True only when a page sits below the current one; the root alone cannot go back.
                can = stack.Count > 1;
            }

            return can;
        }
        /// <summary>
        /// Returns the title of the PageViewModel which is before the current (aka the title of the previous page)
        /// </summary>
        /// <returns>The prev title.</returns>
        public string GetPrevTitle()
        {
            lock (stack)
            {
                var count = stack.Count;
                if (count > 1)
                {
                    // Entries whose view model is not a PageViewModel yield null, just like a
                    // stack with fewer than two pages.
                    if (stack[count - 2].ViewModel is PageViewModel viewModel)
                    {
                        return viewModel.Title;
                    }

                }
            }

            return null;
        }

        public void Reset()
        {
            // The presenter is reset even when ClearStack was refused and pages remain on the
            // stack.
            ClearStack();
            viewModelContainerPresenter.Reset();
        }

        public bool ContainsViewModel(BaseViewModel viewModel)
        {
            lock (stack)
            {
                return stack.Any(c => c.ViewModel == viewModel);
            }
        }

        #region private members
        private void AddInstanceContainer(IProcessController processController, string pageKey, BaseViewModel viewModel, Guid contentId, IViewModelContainer page)
        {
            lock (stack)
            {
                // A view model shown again has to lose the removal flag set when it was removed
                // earlier.
                viewModel.IsGettingRemovedFromViewStack = false;
                // Unsubscribing first keeps a view model pushed twice from getting its handlers
                // attached twice.
                RemoveViewModelListener(viewModel);
                AddViewModelListener(viewModel);
                stack.Add(new NavigationServiceInstanceContainer(contentId, pageKey, page, viewModel, processController));
            }
        }

        private bool RemoveInstanceContainer(NavigationServiceInstanceContainer container, bool disposeAnyway = false)
        {
            lock (stack)
            {
                // disposeAnyway skips the view model's veto; it is used when the platform already
                // made a lower page visible.
                if (!disposeAnyway && !container.ViewModel.CanDisposeViewModel())
                {
                    return false;
                }

                RemoveViewModelListener(container.ViewModel);
                stack.Remove(container);

                // The event fires only once the last container of that controller has left the
                // stack.
                if (!ContainsProcessController(container.ProcessController) && container.ProcessController != navigatingProcessController)
                    OnProcessControllerRemoved?.Invoke(container.ProcessController);

                if (container.Page?.CoreViewModel != null)
                {
                    // A page still on screen keeps its view model and is only flagged; otherwise
                    // the link is cut so the container does not hold it.
                    if (container.Page.CoreViewModel.HasAppearance)
                    {
                        container.Page.CoreViewModel.IsGettingRemovedFromViewStack = true;
                    }
                    else
                    {
                        container.Page.CoreViewModel = null;
                    }
                }
            }
            return true;
        }

        private void AddViewModelListener(BaseViewModel viewModel)
        {
            viewModel.OnAppearingEvent += ViewModel_OnAppearingEvent;
            viewModel.OnDisappearingEvent += ViewModel_OnDisappearingEvent;
        }

        private void RemoveViewModelListener(BaseViewModel viewModel)
        {
            viewModel.OnAppearingEvent -= ViewModel_OnAppearingEvent;
            viewModel.OnDisappearingEvent -= ViewModel_OnDisappearingEvent;
        }

        private void ViewModel_OnAppearingEvent(BaseViewModel viewModel)
        {
            // Any appearing page ends a pending navigation target.
            CurrentNavigationTarget = null;
            RemoveContainersAbove(viewModel);
        }

        private void ViewModel_OnDisappearingEvent(BaseViewModel viewModel) { }

        /// <summary>
        /// Removes containers above the specified view model. Intended usage: Containers which do not have appearance will get removed when the containing viewModel becomes visible.
        /// </summary>
        /// <param name="viewModel">the view model</param>
        private void RemoveContainersAbove(BaseViewModel viewModel)
        {
            lock (stack)
            {
                // Searches from the top, so the highest occurrence of a view model pushed twice is
                // the one kept.
                var currentContainerIndex = stack.FindLastIndex(c => c.ViewModel == viewModel);
                if (currentContainerIndex < 0)
                {
                    return;
                }

                var startIndex = currentContainerIndex + 1;
                var length = stack.Count - startIndex;
                if (length < 1)
                {
                    return;
                }

                var toRemove = stack.GetRange(startIndex, length);
                // Forced removal: those pages are already off screen, so a veto from their view
                // models is ignored.
                RemoveInstanceContainers(toRemove, true);
                analyticsService.TrackPage(CurrentPageKey);
            }
        }

        private bool ClearStack()
        {
            lock (stack)
            {
                // Copied because RemoveInstanceContainer changes the stack while the list is
                // walked.
                var toRemove = new List<NavigationServiceInstanceContainer>(stack);
                return RemoveInstanceContainers(toRemove);
            }
        }

        private bool RemoveInstanceContainers(List<NavigationServiceInstanceContainer> toRemove, bool disposeAnyway = false)
        {
            lock (stack)
            {
                // Topmost first, so a process controller's removal event fires only after its last
                // page is gone. Reverses the caller's list in place.
                toRemove.Reverse();//Controller get removed inverse of the container, otherwise navigation listener are not fired.
                foreach (var c in toRemove)
                {
                    if (!RemoveInstanceContainer(c, disposeAnyway))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool RemoveLastInstanceContainers(int count)
        {
            lock (stack)
            {
                for (var i = 0; i < count; i++)
                {
                    // Always takes the current top; stops at the first veto and leaves the rest.
                    if (!RemoveInstanceContainer(stack.Last()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private NavigationServiceInstanceContainer GetNavigationContainerWithId(Guid pageId)
        {
            lock (stack)
            {
                return stack.FirstOrDefault(c => c.Id == pageId);
            }
        }

        private int GetStepsToGoBackTo(Guid pageId)
        {
            lock (stack)
            {
                var container = GetNavigationContainerWithId(pageId);
                if (container == null)
                    return -1;

                var index = stack.IndexOf(container);
                // Example: 4 pages with the target at index 1 gives 2 steps.
                return stack.Count - index - 1;
            }
        }

        private bool ContainsProcessController(IProcessController processController)
        {
            lock (stack)
            {
                // Compares references, so two instances of the same controller type count as
                // different.
                return stack.Any(c => c.ProcessController == processController);
            }
        }
        #endregion
    }
}
