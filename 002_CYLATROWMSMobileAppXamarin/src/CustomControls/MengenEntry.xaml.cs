/*
 * Quantity-entry control that attaches to a MengenEingabeViewModel once that view model becomes
 * its binding context. It registers itself with that view model and listens for property changes,
 * and it undoes both on Dispose. Taps and focus requests both send the "Focused" message through
 * MessagingCenter, with this control as sender. The tap command can run only while the view
 * model's IsEnabled is true.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class MengenEntry : ContentView, IViewModelControl, IDisposable
    {
        public const string FocusedMessage = "Focused";
        public const string FocusId = "Menge";
        
        public MengenEingabeViewModel ViewModel { get; set; }
        ~MengenEntry()
        { Dispose(false); }
  
        public MengenEntry()
        { }
        
        private RelayCommand entryContentViewTappedCommand;
        public RelayCommand EntryContentViewTappedCommand
        {
            get
            {
                // Built on first access and then cached, so the handler below raises
                // OnCanExecuteChanged on the same instance that bindings use.
                return entryContentViewTappedCommand ?? (entryContentViewTappedCommand = new RelayCommand(o =>
                {
                    ViewModel?.AnalyticsTracker.TrackEvent(nameof(EntryContentViewTappedCommand));
                    MessagingCenter.Send(this, FocusedMessage);
                }, o => ViewModel.IsEnabled, ViewModel?.MainThreadDispatcher));
            }
        }
        
        public bool SetFocus(string identifier)
        {
            // Only the identifier "Menge" triggers the focus message and returns true; any other
            // identifier leaves focus alone and returns false.
            if (identifier == FocusId)
            {
                MessagingCenter.Send(this, FocusedMessage);
                return true;
            }

            return false;
        }

        public bool HasFocus()
        {
            return IsFocused;
        }

        public string GetFocusIdentifier()
        {
            return FocusId;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so unregistering and unsubscribing happen only on an
            // explicit Dispose.
            if (disposing && ViewModel != null)
            {
                ViewModel.UnregisterControl(this);
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context is ignored, and a previously assigned ViewModel stays in
            // place.
            if (BindingContext is MengenEingabeViewModel vm)
            {
                ViewModel = vm;

                ViewModel.RegisterControl(this);
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }
        
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes the tap command's can-execute result, so other property
            // changes are skipped.
            if (e.PropertyName.Equals(nameof(ViewModel.IsEnabled)))
            {
                EntryContentViewTappedCommand.OnCanExecuteChanged();
            }
        }
    }
}
