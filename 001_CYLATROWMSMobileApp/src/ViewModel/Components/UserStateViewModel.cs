/*
 * Exposes the user state's Username and IsLoggedIn for binding and forwards their change
 * notifications only while the view is shown, attaching the listener in OnAppearing and detaching
 * it in OnDisappearing.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class UserStateViewModel : BaseViewModel
    {
        public UserStateViewModel(IBaseViewModelParams parameters, IUserState userState) : base(parameters)
        {
            this.UserState = userState ?? throw new ArgumentNullException(nameof(userState));
        }

        public IUserState UserState { get; }
        
        public string Username => this.UserState.Username;
        public bool IsLoggedIn => this.UserState.IsLoggedIn;

        public override void OnAppearing()
        {
            base.OnAppearing();
            
            // Each call adds one more handler, so OnAppearing and OnDisappearing must alternate or
            // notifications are raised more than once.
            this.UserState.PropertyChanged += UserState_OnPropertyChanged;
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            
            this.UserState.PropertyChanged -= UserState_OnPropertyChanged;
        }

        private void UserState_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored, and the notification is raised on whatever thread
            // the user state reports from.
            if (e.PropertyName == nameof(this.UserState.Username))
            {
                OnPropertyChanged(nameof(Username));
            }
            else if (e.PropertyName == nameof(this.UserState.IsLoggedIn))
            {
                OnPropertyChanged(nameof(IsLoggedIn));
            }
        }
    }
}
