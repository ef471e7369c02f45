/*
 * Hosts a view model as the page's binding context and runs an in-page overlay that shows one of
 * two lazily built keyboards. While the page is visible it listens for messaging-center
 * notifications from quantity entries and article entries. A notification fills the matching
 * keyboard's view model and shows that keyboard in the overlay. The keyboard's input or cancel
 * event then writes the value back to the entry that raised it and closes the overlay. Replacing
 * the view model unregisters and disposes the old one, and the page disposes itself on
 * disappearing when the view model says it is leaving the view stack. It also keeps a workflows
 * toolbar item in step with the view model and reports navigation duration to analytics once per
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable S2953 // "Dispose" methods should call "SuppressFinalize"

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViewModelContentPage : ContentPage, IViewModelContainer, IDisposable, IViewModelControl
    {
        /// <summary>
        /// Widths below this count as phone layout: a Width of 480 makes IsPhone() true, while 500
        /// makes it false.
        /// </summary>
        private const int MaxPhoneWidth = 500;

        /// <summary>
        /// Time of the last OnAppearing, used by the UWP check in OnDisappearing to spot a
        /// disappearance within one second of appearing.
        /// </summary>
        private DateTime appearance;

        /// <summary>
        /// Set once the UWP early return in OnDisappearing has been taken, so that return happens
        /// at most once per page instance.
        /// </summary>
        private bool didPerformUwpWorkaround;

        private bool isOverlayVisible;

        private MengeKeyboard mengeKeyboard;

        /// <summary>
        /// Entry that opened the quantity keyboard; MengeKeyboardOnInput writes the entered value
        /// into its view model.
        /// </summary>
        private MengenEntry currentMengenEingabe;

        private MhdKeyboard mhdKeyboard;

        /// <summary>
        /// Entry that asked for date input; MhdKeyboardOnInput writes the chosen date into its view
        /// model.
        /// </summary>
        private ArtikelEingabe currentArtikelEingabe;

        private StackLayout overlayContent;

        /// <summary>
        /// View shown in the overlay, or null when the overlay is closed; GetFocusIdentifier
        /// compares against it.
        /// </summary>
        private View currentOverlay;

        /// <summary>
        /// Navigation timestamp already reported, so appearing again without a new navigation sends
        /// no second event.
        /// </summary>
        private DateTime loggedLastNavigationTime;

        public bool SupportsOverlay { get; set; } = true;

        public ViewModelContentPage()
        {
            InitializeComponent();
            SizeChanged += OnSizeChanged;
        }

        ~ViewModelContentPage()
        {
            Dispose(false);
        }

        public ToolbarItem WorkflowItem { get; set; }

        public BaseViewModel CoreViewModel
        {
            get
            {
                return (BaseViewModel)BindingContext;
            }
            set
            {
                // The old view model is unregistered and disposed before the new one is bound, so
                // assigning null, as Dispose does, only tears down the current one.
                CoreViewModel?.UnregisterControl(this);
                CoreViewModel?.Dispose();
                BindingContext = value;
                CoreViewModel?.RegisterControl(this);
                // Rebuilds the toolbar item for the new view model; when it is not an
                // ExecuteWorkflowsPage the old item is only removed.
                AddWorkflowItem();
                // Later changes to IsOpenWorkflowsVisible re-run AddWorkflowItem through this
                // handler.
                if (CoreViewModel is ExecuteWorkflowsPage executeWorkflowsPage)
                {
                    executeWorkflowsPage.PropertyChanged += WorkflowsPageOnPropertyChanged;
                }
            }
        }

        public StackLayout OverlayContent
        {
            get
            {
                // Built on first read; the property-changed notification tells bindings that the
                // instance now exists.
                if (overlayContent == null)
                {
                    overlayContent = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    OnPropertyChanged();
                }

                return overlayContent;
            }

            private set
            {
                overlayContent = value;
                OnPropertyChanged();
            }
        }

        public bool IsOverlayVisible
        {
            get
            {
                return isOverlayVisible;
            }

            set
            {
                isOverlayVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built lazily from a view model made by the current view model's factory, and null while
        /// there is no view model, so callers check for null. Its events are hooked up right after
        /// creation because OnAppearing may already have run while it did not exist.
        /// </summary>
        private MengeKeyboard MengeKeyboard
        {
            get
            {
                if (mengeKeyboard == null)
                {
                    var viewModel = CoreViewModel?.ViewModelFactory.CreateViewModel<MengeKeyboardViewModel>();
                    if (viewModel != null)
                    {
                        mengeKeyboard = new MengeKeyboard(viewModel);
                        SubscribeToMengeKeyboard();
                    }
                }

                return mengeKeyboard;
            }
        }

        /// <summary>
        /// Built lazily like MengeKeyboard and null without a view model; its events are hooked up
        /// on creation.
        /// </summary>
        private MhdKeyboard MhdKeyboard
        {
            get
            {
                if (mhdKeyboard == null)
                {
                    var viewModel = CoreViewModel?.ViewModelFactory.CreateViewModel<MhdKeyboardViewModel>();
                    if (viewModel != null)
                    {
                        mhdKeyboard = new MhdKeyboard(viewModel);
                        SubscribeToMhdKeyboard();
                    }
                }

                return mhdKeyboard;
            }
        }

        /// <summary>
        /// Returns true only when the overlay is open and already shows the keyboard named by
        /// identifier ("Menge" or "Mhd"); it does not move focus itself.
        /// </summary>
        public bool SetFocus(string identifier)
        {
            return IsOverlayVisible && GetFocusIdentifier() == identifier;
        }

        public bool HasFocus()
        {
            return IsOverlayVisible;
        }

        public string GetFocusIdentifier()
        {
            if (currentOverlay == null)
            {
                return null;
            }

            // Reading the keyboard properties here can create a keyboard as a side effect.
            if (currentOverlay == MengeKeyboard)
            {
                return "Menge";
            }

            if (currentOverlay == MhdKeyboard)
            {
                return "Mhd";
            }

            return null;
        }

        /// <summary>
        /// Called on every size change with the result of IsPhone(); empty here so that subclasses
        /// can override it.
        /// </summary>
        public virtual void UpdateWidtDependentLayout(bool isPhone)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit path clears CoreViewModel, which unregisters and disposes the view
        /// model; the finalizer path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CoreViewModel = null;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CoreViewModel?.OnAppearing();
            appearance = DateTime.Now;
            // Subscribing on each appearance and unsubscribing on each disappearance keeps a page
            // hidden under another from reacting to entries on the visible page.
            SubscribeToMessagingCenter();
            // Keyboards built earlier are hooked up again; ones not yet built are hooked up by
            // their property getters when created.
            SubscribeToMengeKeyboard();
            SubscribeToMhdKeyboard();
            LogFinishedNavigation();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromMessagingCenter();
            UnsubscribeFromMengeKeyboard();
            UnsubscribeFromMhdKeyboard();

            // On UWP, the first disappearance that comes within one second of appearing while this
            // is the only page on the stack is ignored: the view model is not told and the page is
            // not disposed. The subscriptions above have already been removed by then.
            if (Device.RuntimePlatform == "UWP" && !didPerformUwpWorkaround)
            {
                var stackCount = Navigation?.NavigationStack?.Count;
                var period = DateTime.Now.Subtract(appearance);
                if (stackCount == 1 && period < new TimeSpan(0, 0, 1))
                {
                    didPerformUwpWorkaround = true;
                    return;
                }
            }

            CoreViewModel?.OnDisappearing();
            // When the view model reports it is leaving the view stack, the page disposes itself,
            // which clears CoreViewModel.
            if (CoreViewModel?.IsGettingRemovedFromViewStack == true)
            {
                Dispose(true);
            }
        }

        protected bool IsPhone()
        {
            return Width < MaxPhoneWidth;
        }

        protected virtual bool ShouldLogNavigationFinished()
        {
            return true;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            UpdateWidtDependentLayout(IsPhone());
        }

        private void SubscribeToMessagingCenter()
        {
            if (!SupportsOverlay)
            {
                return;
            }

            // Using this page as subscriber lets UnsubscribeFromMessagingCenter remove these two
            // handlers; message names and argument types must match on both sides.
            MessagingCenter.Subscribe<MengenEntry>(
                this,
                "Focused",
                MengenEingabeFocused);

            MessagingCenter.Subscribe<ArtikelEingabe, DateTime?>(
                this,
                "DateInput",
                ArtikelEingabeDateInputWanted);
        }

        private void UnsubscribeFromMessagingCenter()
        {
            if (!SupportsOverlay)
            {
                return;
            }

            MessagingCenter.Unsubscribe<MengenEntry>(
                this,
                "Focused");

            MessagingCenter.Unsubscribe<ArtikelEingabe, DateTime?>(
                this,
                "DateInput");
        }

        private void MengenEingabeFocused(MengenEntry mengenEingabe)
        {
            // Marshalled to the main thread because it touches UI. It clears the keyboard, seeds
            // it with the entry's current quantity and remembers the entry for
            // MengeKeyboardOnInput.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay && MengeKeyboard != null)
                {
                    MengeKeyboard.ViewModel.Clean();
                    MengeKeyboard.ViewModel.PreviousMenge = mengenEingabe.ViewModel.Menge;
                    currentMengenEingabe = mengenEingabe;
                    ShowOverlay(MengeKeyboard);
                }
            });
        }

        private void ArtikelEingabeDateInputWanted(ArtikelEingabe artikelEingabe, DateTime? dateTime)
        {
            // Resets the date keyboard to the value sent with the message and remembers the entry
            // for MhdKeyboardOnInput.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay && MhdKeyboard != null)
                {
                    MhdKeyboard.ViewModel.Reset(dateTime);
                    currentArtikelEingabe = artikelEingabe;
                    ShowOverlay(MhdKeyboard);
                }
            });
        }

        private void ShowOverlay(View content)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    // The overlay holds at most one child: earlier content is removed before the
                    // new view is added.
                    OverlayContent.Children.Clear();
                    OverlayContent.Children.Add(content);
                    currentOverlay = content;
                    IsOverlayVisible = true;
                }
            });
        }

        private void CloseOverlay()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    OverlayContent.Children.Clear();
                    currentOverlay = null;
                    IsOverlayVisible = false;
                }
            });
        }

        private void MengeKeyboardOnCancel()
        {
            CloseOverlay();
        }

        private void MhdKeyboardOnCancel()
        {
            CloseOverlay();
        }

        private void MengeKeyboardOnInput(double? menge)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    // A null quantity means nothing was entered, so the entry keeps its value, yet
                    // the overlay still closes.
                    if (menge != null)
                    {
                        currentMengenEingabe.ViewModel.Menge = (double)menge;
                    }

                    CloseOverlay();
                }
            });
        }

        private void MhdKeyboardOnInput(DateTime? dateTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    // A null date leaves the entry's Mhd unchanged; the overlay closes either way.
                    if (dateTime != null)
                    {
                        currentArtikelEingabe.ViewModel.Mhd = dateTime;
                    }

                    CloseOverlay();
                }
            });
        }

        private void SubscribeToMengeKeyboard()
        {
            // Uses the backing field so it never creates a keyboard; a keyboard not yet built is
            // hooked up by its getter instead.
            if (mengeKeyboard?.ViewModel != null)
            {
                mengeKeyboard.ViewModel.OnCancel += MengeKeyboardOnCancel;
                mengeKeyboard.ViewModel.OnInput += MengeKeyboardOnInput;
            }
        }

        private void UnsubscribeFromMengeKeyboard()
        {
            if (mengeKeyboard?.ViewModel != null)
            {
                mengeKeyboard.ViewModel.OnCancel -= MengeKeyboardOnCancel;
                mengeKeyboard.ViewModel.OnInput -= MengeKeyboardOnInput;
            }
        }

        private void SubscribeToMhdKeyboard()
        {
            if (mhdKeyboard?.ViewModel != null)
            {
                mhdKeyboard.ViewModel.OnCancel += MhdKeyboardOnCancel;
                mhdKeyboard.ViewModel.OnInput += MhdKeyboardOnInput;
            }
        }

        private void UnsubscribeFromMhdKeyboard()
        {
            if (mhdKeyboard?.ViewModel != null)
            {
                mhdKeyboard.ViewModel.OnCancel -= MhdKeyboardOnCancel;
                mhdKeyboard.ViewModel.OnInput -= MhdKeyboardOnInput;
            }
        }

        private void AddWorkflowItem()
        {
            // Removing first keeps at most one workflows item on the toolbar. The item is added
            // only while IsOpenWorkflowsVisible is true, so a change to false just removes it.
            RemoveWorkflowItem();
            if (CoreViewModel is ExecuteWorkflowsPage workflowsPage && workflowsPage.IsOpenWorkflowsVisible)
            {
                WorkflowItem = new ToolbarItem("Workflows", "workflows.png", () =>
                {
                    workflowsPage.OpenWorkflowsCommand.ExecuteIfCan(null);
                }, ToolbarItemOrder.Primary, 0);
                ToolbarItems.Add(WorkflowItem);
            }
        }

        private void RemoveWorkflowItem()
        {
            ToolbarItems.Remove(WorkflowItem);
        }

        private void WorkflowsPageOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ExecuteWorkflowsPage.IsOpenWorkflowsVisible))
            {
                AddWorkflowItem();
            }
        }

        /// <summary>
        /// Reports the time from the navigation service's last navigation to this appearance in
        /// milliseconds, formatted with invariant culture: an appearance 0.35 s after navigating
        /// gives Time "350". A timestamp equal to the last one reported is skipped.
        /// </summary>
        private void LogFinishedNavigation()
        {
            if (!ShouldLogNavigationFinished())
            {
                return;
            }

            // Without a navigation service nothing happens; without an analytics service no event
            // is sent, but the timestamp is still marked as reported.
            var navigationService = ServiceProvider.Instance.GetInstanceOrNull<INavigationService>();
            if (navigationService != null)
            {
                var dateTime = navigationService.LastNavigationTime;
                if (dateTime.Equals(loggedLastNavigationTime))
                {
                    return;
                }

                var interval = DateTime.Now.Subtract(dateTime);
                var eventProperties = new Dictionary<string, string>
                {
                    { "Page", GetType().Name },
                    { "Time", interval.TotalMilliseconds.ToString(CultureInfo.InvariantCulture) },
                };
                ServiceProvider.Instance.GetInstanceOrNull<IAnalyticsService>()?.TrackEvent("NavigationFinished", eventProperties);
                loggedLastNavigationTime = dateTime;
            }
        }
    }
}
