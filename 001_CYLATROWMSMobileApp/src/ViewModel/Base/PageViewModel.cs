using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// View model for a paged view.
    /// </summary>
    public class PageViewModel : BaseViewModel
    {
        private string title;
        private bool isBusy;
        private bool doPlayReadySoundOnAppearing;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageViewModel"/> class.
        /// </summary>
        /// <param name="parameters">
        /// The initialization parameters.
        /// </param>
        public PageViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            NavigationService = parameters.NavigationService;
            UserStateViewModel = parameters.UserStateViewModel;
            AlertService = parameters.AlertService;
            ActionSheetService = parameters.ActionSheetService;
            PopupNavigationService = parameters.PopupNavigationService;
            // The user state view model is always the first child, so it receives appearance,
            // focus, reset and dispose calls like any child added later.
            SubViewModels = new ObservableCollection<BaseViewModel>
            {
                UserStateViewModel,
            };
        }

        /// <summary>
        /// Gets the UserStateViewModel.
        /// </summary>
        public UserStateViewModel UserStateViewModel { get; }

        /// <summary>
        /// Gets the navigation service to use.
        /// </summary>
        public INavigationService NavigationService { get; }

        /// <summary>
        /// Gets the alert service to use.
        /// </summary>
        public IAlertService AlertService { get; }

        /// <summary>
        /// Gets the action sheet service to use.
        /// </summary>
        public IActionSheetService ActionSheetService { get; }

        /// <summary>
        /// Gets the popup navigation service to use.
        /// </summary>
        public IPopupService PopupNavigationService { get; }

        /// <summary>
        /// Gets or sets the page title.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                Set(ref title, value);
            }
        }

        /// <summary>
        /// Gets the subview model collection.
        /// </summary>
        public ObservableCollection<BaseViewModel> SubViewModels { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the view is busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                Set(ref isBusy, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a ready-sound should be played when the view appears by user navigation.
        /// </summary>
        protected bool DoPlayReadySoundOnAppearing
        {
            get
            {
                return doPlayReadySoundOnAppearing;
            }
            set
            {
                Set(ref doPlayReadySoundOnAppearing, value);
            }
        }

        /// <inheritdoc cref="BaseViewModel.OnAppearing" />
        public sealed override void OnAppearing()
        {
            // The page counts as pushed only when it is the current navigation target. When it
            // reappears for another reason, the ready sound and the number pad focus are skipped.
            bool isPushed = NavigationService.CurrentNavigationTarget == this;

            // The subclass hook runs before the base class and the children, so a subclass can set
            // DoPlayReadySoundOnAppearing or add children here and still have them take effect in
            // this same pass.
            OnAppearing(isPushed);

            base.OnAppearing();

            foreach (var subViewModel in SubViewModels)
            {
                OnSubviewAppearing(subViewModel);
            }

            // Play ready sound every time this view model appears as the current navigation target
            if (isPushed && DoPlayReadySoundOnAppearing)
            {
                SoundPlayService.PlaySound(SoundPlaySound.Ready);
            }

            // Focus is set last, after the children have appeared and the article choice handlers
            // are attached.
            SetFocusOnAppearing(isPushed);
        }

        /// <inheritdoc cref="BaseViewModel.OnDisappearing" />
        public sealed override void OnDisappearing()
        {
            // Whether the page was popped has to be read before the base class and subclass hooks
            // run, because they may change the navigation stack.
            bool isPopped = !NavigationService.ContainsViewModel(this);
            
            base.OnDisappearing();
            OnDisappearing(isPopped);

            foreach (var subViewModel in SubViewModels)
            {
                OnSubviewDisappearing(subViewModel);
            }
        }

        /// <inheritdoc cref="BaseViewModel.SetFocus(string)" />
        public override bool SetFocus(string identifier)
        {
            if (base.SetFocus(identifier))
            {
                return true;
            }

            foreach (var subViewModel in SubViewModels)
            {
                // The page's own focus target comes first. After that the children are tried in
                // the order they were added, and the first child that accepts the identifier wins.
                if (subViewModel?.SetFocus(identifier) ?? false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <inheritdoc cref="BaseViewModel.GetCurrentFocusIdentifier" />
        public override string GetCurrentFocusIdentifier()
        {
            var result = base.GetCurrentFocusIdentifier();
            if (result != null)
            {
                return result;
            }

            foreach (var subViewModel in SubViewModels)
            {
                result = subViewModel?.GetCurrentFocusIdentifier();
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <inheritdoc cref="BaseViewModel.Reset" />
        public override void Reset()
        {
            base.Reset();
            foreach (var subViewModel in SubViewModels)
            {
                subViewModel?.Reset();
            }
        }

        /// <summary>
        /// Invoked when the view model is appearing.
        /// </summary>
        /// <param name="isPushed">
        /// A value indicating whether this view model is being pushed.
        /// </param>
        protected virtual void OnAppearing(bool isPushed)
        {
        }

        /// <summary>
        /// Invoked when the view model is disappearing.
        /// </summary>
        /// <param name="isPopped">
        /// A value indicating whether this view model is being popped.
        /// </param>
        protected virtual void OnDisappearing(bool isPopped)
        {
        }

        /// <summary>
        /// Disposes all disposable items held by this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var subViewModel in SubViewModels)
            {
                // Children are disposed before the list is cleared, so the page owns every child
                // added to it, including the shared user state view model.
                subViewModel.Dispose();
            }

            SubViewModels.Clear();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a subview model of the specified type.
        /// </summary>
        /// <typeparam name="TViewModelType">
        /// The type of the view model.
        /// </typeparam>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// The newly created subview model.
        /// </returns>
        protected TViewModelType CreateSubViewModel<TViewModelType>(object model = null)
            where TViewModelType : BaseViewModel
        {
            var viewModel = CreateViewModel<TViewModelType>(model);

            AddSubViewModel(viewModel);

            return viewModel;
        }

        /// <summary>
        /// Adds the specified subview model.
        /// </summary>
        /// <param name="subViewModel">
        /// The subview model.
        /// </param>
        protected void AddSubViewModel(BaseViewModel subViewModel)
        {
            // A child added while the page is already visible receives its appearing call straight
            // away, because the page-level appearing pass has already run.
            if (HasAppearance)
            {
                OnSubviewAppearing(subViewModel);
            }

            SubViewModels.Add(subViewModel);

            if (HasAppearance)
            {
                // Focus is recalculated with isPushed false, so adding a child never opens the
                // number pad.
                SetFocusOnAppearing(false);
            }
        }

        /// <summary>
        /// Removes the specified subview model.
        /// </summary>
        /// <param name="subViewModel">
        /// The subview model.
        /// </param>
        protected void RemoveSubViewModel(BaseViewModel subViewModel)
        {
            if (HasAppearance)
            {
                OnSubviewDisappearing(subViewModel);
            }

            SubViewModels.Remove(subViewModel);
        }

        /// <summary>
        /// Shows one button per candidate article. Choosing a button passes that candidate to the
        /// callback; cancelling never calls it.
        /// </summary>
        private void ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(IEnumerable<Artikel> candidates, Action<Artikel> callback)
        {
            string title = LocalizationProvider.Localize($"ArtikelEingabe_ArtikelNichtEindeutig_Choice_Title");
            var cancel = new ActionSheetButton(LocalizationProvider.Localize($"ArtikelEingabe_ArtikelNichtEindeutig_Choice_Cancel"));
            var buttons = new List<ActionSheetButton>();
            foreach (var candidate in candidates)
            {
                var text = $"{candidate.Nummer}: {candidate.Name}";
                // The factor is shown only when it is greater than 1. For example, a candidate
                // with Nummer "A1", Name "Box" and Faktor 12 is labelled "A1: Box (12)".
                if (candidate.Faktor > 1)
                {
                    text += $" ({candidate.Faktor})";
                }

                var button = new ActionSheetButton(text, () => callback.Invoke(candidate));

                buttons.Add(button);
            }

            ActionSheetService.DisplayActionSheet(title, cancel, null, buttons.ToArray());
        }

        private void OnSubviewDisappearing(BaseViewModel subViewModel)
        {
            subViewModel.OnDisappearing();
            // This handler is detached from any IArtikelEingabeViewModel, matching
            // OnSubviewAppearing, which attaches it to any IArtikelEingabeViewModel.
            if (subViewModel is IArtikelEingabeViewModel vm)
            {
                vm.OnStoppedDueToNotDistinctArtikel -= ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
            }
        }

        private void OnSubviewAppearing(BaseViewModel subViewModel)
        {
            subViewModel?.OnAppearing();
            if (subViewModel is IArtikelEingabeViewModel vm)
            {
                // The handler is attached on every appearing call and detached on every
                // disappearing call, so each appearing call must be matched by a disappearing call
                // to avoid handling the same event twice.
                vm.OnStoppedDueToNotDistinctArtikel += ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
            }
        }

        private void SetFocusOnAppearing(bool isPushed)
        {
            if (isPushed && SettingsData.NumPadAutoOpenEnabled)
            {
                // The 500 ms delay gives the view time to finish appearing before focus is set.
                // The continuation runs on a thread pool thread, not the UI thread.
                Task.Delay(500).ContinueWith(t =>
                {
                    // The number pad opens only when a field called "Menge" accepts focus. If no
                    // such field exists, the code falls back to the desired identifier, but only
                    // when auto focus is disabled.
                    if (!SetFocus("Menge"))
                    {
                        if (!SettingsData.AutoFocusEnabled)
                        {
                            SetFocusToDesiredIdentifier();
                        }
                    }
                });
            }
            else
            {
                if (!SettingsData.AutoFocusEnabled)
                {
                    Task.Delay(500).ContinueWith(t => SetFocusToDesiredIdentifier());
                }
            }
        }
    }
}
