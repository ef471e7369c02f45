/*
 * Backs the login page. It mirrors the startup domain's server list, user list and current user
 * into bindable properties and hands the password to the login call. OnAppearing subscribes to
 * domain, user-request and server-list events, rebuilds both lists and starts a user fetch.
 * OnDisappearing detaches the same handlers, so events reach the page only while it is shown. The
 * current user and the selected server live in the domain model, and the picker properties find
 * them again by matching. Login, refresh and field enablement are recomputed whenever the fetch
 * state, its results or the typed credentials change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class LoginViewModel : PageViewModel
    {
        private readonly IStartupDomain domainModel;

        private string password;

        private string usernamePlaceholder;

        private string passwordPlaceholder;

        private string loginButtonText;

        private string settingsButtonText;

        /// <summary>
        /// Sorted server entries followed by one entry with no MobileServer, which stands for
        /// opening the settings. UpdateMobileServers rebuilds it as a whole.
        /// </summary>
        private ObservableCollection<MobileServerViewModel> mobileServers;

        /// <summary>
        /// Sorted copy of the user request's results. It is replaced, never edited, so each rebuild
        /// goes through Set.
        /// </summary>
        private ObservableCollection<Benutzer> users;

        private bool isUserChoiceEnabled;

        private bool isPasswordInputEnabled;

        private bool isRefreshUsersButtonVisible;

        public IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; set; }

        public string MobileServerTitle { get; set; }

        /// <summary>
        /// Reading returns the entry whose server equals the domain's selection. Writing passes the
        /// server to the domain instead of storing it here.
        /// </summary>
        public MobileServerViewModel SelectedMobileServer
        {
            get => GetSelectedMobileServerViewModel();
            set
            {
                if (value is null)
                {
                    return;
                }

                // The trailing settings entry has no server. Choosing it opens the settings, and
                // raising the change makes bindings read the unchanged real selection back.
                if (value.MobileServer is null)
                {
                    SettingsCommand.Execute(null);
                    OnPropertyChanged(nameof(SelectedMobileServer));
                    return;
                }

                domainModel.SelectedMobileServer = value.MobileServer;
            }
        }

        public ObservableCollection<MobileServerViewModel> MobileServers
        {
            get => mobileServers;
            set => Set(ref mobileServers, value);
        }

        /// <summary>
        /// Always reads as null. A tap only writes CurrentUser, and the notification lets the list
        /// read that null selection back.
        /// </summary>
        public Benutzer SelectedUserInList
        {
            get => default;
            set
            {
                if (value != null)
                {
                    domainModel.CurrentUser = value;
                }

                OnPropertyChanged();
            }
        }

        public Benutzer SelectedUserInPicker
        {
            // Matches by Equals against the domain's CurrentUser, so the picker shows null until
            // the user list holds an equal entry.
            get => Users?.FirstOrDefault(u => u.Equals(domainModel.CurrentUser));
            set
            {
                if (value is null)
                {
                    return;
                }

                domainModel.CurrentUser = value;
            }
        }

        public ObservableCollection<Benutzer> Users
        {
            get => users;
            set
            {
                // Enablement and the refresh button depend on the list, so they are recomputed
                // only when Set reports a new collection.
                if (Set(ref users, value))
                {
                    UpdateCredentialInput();
                    UpdateRefreshUsersButtonVisibility();
                }
            }
        }

        public string Username
        {
            // Reads through to the domain's user and gives an empty string while no user is set.
            // The setter writes into that user object directly.
            get => domainModel?.CurrentUser?.LoginName ?? string.Empty;
            set
            {
                domainModel.CurrentUser.LoginName = value;
                // Login enablement depends on both the username and the password, so each edit
                // asks the command to check again.
                LoginCommand.OnCanExecuteChanged();
            }
        }

        public string Password
        {
            get => password;
            set
            {
                Set(ref password, value);
                LoginCommand.OnCanExecuteChanged();
            }
        }

        public string UsernamePlaceholder
        {
            get => usernamePlaceholder;
            set => Set(ref usernamePlaceholder, value);
        }

        public string PasswordPlaceholder
        {
            get => passwordPlaceholder;
            set => Set(ref passwordPlaceholder, value);
        }

        public string LoginButtonText
        {
            get => loginButtonText;
            set => Set(ref loginButtonText, value);
        }

        public RelayCommand LoginCommand { get; }

        public RelayCommand RefreshUsersCommand { get; }

        public bool IsRefreshUsersButtonVisible
        {
            get => isRefreshUsersButtonVisible;
            set => Set(ref isRefreshUsersButtonVisible, value);
        }

        public string SettingsButtonText
        {
            get => settingsButtonText;
            set => Set(ref settingsButtonText, value);
        }

        public RelayCommand SettingsCommand { get; }

        public bool IsUserChoiceEnabled
        {
            get => isUserChoiceEnabled;
            set => Set(ref isUserChoiceEnabled, value);
        }

        public bool IsPasswordInputEnabled
        {
            get => isPasswordInputEnabled;
            set => Set(ref isPasswordInputEnabled, value);
        }

        /// <summary>
        /// All texts are localized once here. Each command pairs a domain action with the check
        /// that decides whether it may run.
        /// </summary>
        public LoginViewModel(IPageViewModelParams parameters, IStartupDomain domainModel) : base(parameters)
        {
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            FindAllBenutzerServiceRequest = this.domainModel.FindAllBenutzerServiceRequest;
            Title = LocalizationProvider.Localize("Menu_login");
            UsernamePlaceholder = LocalizationProvider.Localize("login_username");
            PasswordPlaceholder = LocalizationProvider.Localize("login_password");
            LoginButtonText = LocalizationProvider.Localize("login");
            SettingsButtonText = LocalizationProvider.Localize("login_Settings_Button_Title");
            MobileServerTitle = LocalizationProvider.Localize("login_MobileServer_Title");

            DesiredFocusIdentifier = nameof(Password);

            // The password stays in this view model and reaches the domain only when the command
            // runs.
            LoginCommand = CreateCommand(() => this.domainModel.Login(Password), IsLoginButtonEnabled, nameof(LoginCommand));
            RefreshUsersCommand = CreateCommand(this.domainModel.GetUsers, IsRefreshUsersButtonEnabled, nameof(RefreshUsersCommand));
            SettingsCommand = CreateCommand(this.domainModel.SelectSettings, nameof(SettingsCommand));
        }

        /// <summary>
        /// Every check must pass. For example, a filled username and password with no domain
        /// selection matching an entry gives false.
        /// </summary>
        public bool IsLoginButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(Username))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(Password))
            {
                return false;
            }

            if (SelectedMobileServer is null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handlers are attached before the lists are rebuilt and before GetUsers starts, so
        /// results or errors from that fetch are not missed.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            domainModel.PropertyChanged += DomainModel_OnPropertyChanged;

            domainModel.FindAllBenutzerServiceRequest.ResultList.CollectionChanged += UserList_CollectionChanged;
            domainModel.FindAllBenutzerServiceRequest.OnThrewException += DomainModel_OnGetUsersThrewException;
            domainModel.FindAllBenutzerServiceRequest.OnIsRefreshingChanged += UserList_OnIsRefreshingChanged;

            // The server list may be absent, and the same null check guards the detach in
            // OnDisappearing.
            if (domainModel.SettingsData?.MobileServers is not null)
            {
                domainModel.SettingsData.MobileServers.CollectionChanged += DomainModel_SettingsData_MobileServers_CollectionChanged;
            }

            UpdateMobileServers();
            UpdateUsers();

            domainModel.GetUsers();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            domainModel.PropertyChanged -= DomainModel_OnPropertyChanged;

            domainModel.FindAllBenutzerServiceRequest.ResultList.CollectionChanged -= UserList_CollectionChanged;
            domainModel.FindAllBenutzerServiceRequest.OnThrewException -= DomainModel_OnGetUsersThrewException;
            domainModel.FindAllBenutzerServiceRequest.OnIsRefreshingChanged -= UserList_OnIsRefreshingChanged;

            if (domainModel.SettingsData?.MobileServers is not null)
            {
                domainModel.SettingsData.MobileServers.CollectionChanged -= DomainModel_SettingsData_MobileServers_CollectionChanged;
            }
        }

        /// <summary>
        /// Besides reporting the error, inputs and the refresh button are evaluated again. An empty
        /// list with no fetch running then shows the refresh button for a retry.
        /// </summary>
        private void DomainModel_OnGetUsersThrewException(Exception e)
        {
            ExceptionHandler.HandleException(e);
            UpdateCredentialInput();
            UpdateRefreshUsersButtonVisibility();
        }

        private void DomainModel_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new current user clears the typed password. A changed LoginName only refreshes the
            // shown name and the picker match.
            if (e.PropertyName == nameof(domainModel.CurrentUser))
            {
                OnPropertyChanged(nameof(Username));
                OnPropertyChanged(nameof(SelectedUserInPicker));

                Password = string.Empty;
                return;
            }

            if (e.PropertyName == nameof(domainModel.CurrentUser.LoginName))
            {
                OnPropertyChanged(nameof(Username));
                OnPropertyChanged(nameof(SelectedUserInPicker));
            }
        }

        private void UserList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateUsers();
        }

        private void DomainModel_SettingsData_MobileServers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateMobileServers();
        }

        private void DomainModel_Users_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateUsers();
        }

        /// <summary>
        /// Builds a new view model for each server, ordered by Name, then appends the settings
        /// entry. Without a server list the property becomes null. SelectedMobileServer is raised
        /// last because the matching entry is now a new object.
        /// </summary>
        private void UpdateMobileServers()
        {
            if (domainModel?.SettingsData?.MobileServers == null)
            {
                MobileServers = default;
            }
            else
            {
                var mobileServerViewModels = new ObservableCollection<MobileServerViewModel>();

                foreach (var mobileServer in domainModel.SettingsData.MobileServers.OrderBy(x => x.Name))
                {
                    var mobileServerViewModel = CreateViewModel<MobileServerViewModel>();

                    mobileServerViewModel.MobileServer = mobileServer;
                    mobileServerViewModels.Add(mobileServerViewModel);
                }

                var addMobileServerViewModel = CreateViewModel<MobileServerViewModel>();

                addMobileServerViewModel.Title = LocalizationProvider.Localize("login_MobileServer_Settings_Title");

                mobileServerViewModels.Add(addMobileServerViewModel);
                MobileServers = mobileServerViewModels;
            }

            OnPropertyChanged(nameof(SelectedMobileServer));
        }

        /// <summary>
        /// Raising SelectedUserInPicker afterwards makes the picker match the current user again in
        /// the new collection.
        /// </summary>
        private void UpdateUsers()
        {
            if (domainModel.FindAllBenutzerServiceRequest.ResultList == null)
            {
                Users = default;
            }
            else
            {
                Users = new ObservableCollection<Benutzer>(domainModel.FindAllBenutzerServiceRequest.ResultList.OrderBy(x => x.LoginName));
            }

            OnPropertyChanged(nameof(SelectedUserInPicker));
        }

        /// <summary>
        /// Entries without a server, such as the trailing settings entry, are skipped so they never
        /// match.
        /// </summary>
        private MobileServerViewModel GetSelectedMobileServerViewModel()
        {
            if (domainModel?.SelectedMobileServer == null)
            {
                return null;
            }

            return MobileServers?.FirstOrDefault(vm => vm.MobileServer != null && domainModel.SelectedMobileServer.Equals(vm.MobileServer));
        }

        private bool IsRefreshUsersButtonEnabled()
        {
            if (domainModel.FindAllBenutzerServiceRequest.IsRefreshing)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fired when a fetch starts or ends. The refresh command's can-execute, both inputs and
        /// the refresh button all depend on IsRefreshing.
        /// </summary>
        private void UserList_OnIsRefreshingChanged(bool isRefreshing)
        {
            RefreshUsersCommand.OnCanExecuteChanged();

            UpdateCredentialInput();
            UpdateRefreshUsersButtonVisibility();
        }

        private void UpdateCredentialInput()
        {
            var isInputEnabled = IsCredentialInputEnabled();
            IsUserChoiceEnabled = isInputEnabled;
            IsPasswordInputEnabled = isInputEnabled;
        }

        /// <summary>
        /// Credentials are editable only when no fetch runs and at least one user is loaded. For
        /// example, 0 users after a finished fetch disables both fields.
        /// </summary>
        private bool IsCredentialInputEnabled()
        {
            if (domainModel.FindAllBenutzerServiceRequest.IsRefreshing)
            {
                return false;
            }

            if (Users.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The refresh button shows only when no fetch runs and the list is empty, the one case
        /// where the inputs are disabled for lack of users.
        /// </summary>
        private void UpdateRefreshUsersButtonVisibility()
        {
            if (domainModel.FindAllBenutzerServiceRequest.IsRefreshing == false
                && Users.Count == 0)
            {
                IsRefreshUsersButtonVisible = true;
            }
            else
            {
                IsRefreshUsersButtonVisible = false;
            }
        }
    }
}
