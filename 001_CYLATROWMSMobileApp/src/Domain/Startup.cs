/*
 * Holds the state behind the startup pages: the configured servers, the selected one and the user
 * about to log in. Changing SelectedMobileServer writes the choice into SettingsData, clears the
 * loaded users and requests them again. When that request succeeds, a handler picks CurrentUser,
 * falling back from the server's last login name to the first user returned. Handlers on
 * SettingsData and the user request are attached in the constructor and removed in Dispose. Saving
 * a new server makes it current before raising OnMobileServerSelected.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.Service;
using System.Linq;
using System.Collections.Specialized;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /**
     * Domain Objekt für den Bereich Startup.
     */
    public sealed class Startup : DomainModel, IMobileServerDomain, IStartupDomain
    {
        public event Action OnMobileServerSelected;
        public event Action OnSettingsSelected;

        /// <summary>
        /// Supplies the user list, and its OnSucceeded event is what triggers the choice of
        /// CurrentUser.
        /// </summary>
        public CYLATRO.WMS.MobileApp.Service.Requests.Authorization.IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; }

        public CYLATRO.WMS.MobileApp.Service.ISettingsData SettingsData => settingsData;

        public Model.Benutzer.Benutzer CurrentUser { get => currentUser; 
            set { Set(ref currentUser, value); }
        }

        private readonly ILogger logger;
        private readonly IAuthorizationDomain authorizationDomain;
        private readonly ISettingsData settingsData;

        private CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer currentUser;
        private readonly IUserState userState;
        private CYLATRO.WMS.MobileApp.Model.MobileServer mobileServerInProcess;

        public CYLATRO.WMS.MobileApp.Model.MobileServer SelectedMobileServer
        {
            // Looks up the current server in MobileServers by Identifier instead of returning
            // CurrentMobileServer itself, so the result is the list's own instance. It is null
            // when no server is current or no entry has that Identifier.
            get => settingsData.MobileServers.FirstOrDefault(x => x.Identifier == settingsData.CurrentMobileServer?.Identifier);

            set
            {
                // Choosing the server that is already current changes nothing: no notification, no
                // user reload, and CurrentUser keeps its value.
                if (settingsData.CurrentMobileServer?.Identifier == value.Identifier) return;

                settingsData.CurrentMobileServer = value;
                OnPropertyChanged(nameof(SelectedMobileServer));

                // Users of the previous server are dropped before the request for the new one is
                // started.
                FindAllBenutzerServiceRequest.ResultList?.Clear();
                GetUsers();

                // The placeholder user carries only the new server's last login name. If that name
                // is set, the success handler leaves this user in place. If it is null, the
                // handler picks from the loaded list instead. Because this line runs after the
                // assignment above, it also replaces any reset made in
                // SettingsData_OnCurrentMobileServerChanged.
                CurrentUser = new Benutzer { LoginName = value.LastLoginUserName };
            }
        }

        /**
         * Aktuell bearbeitete Daten
         */
        public CYLATRO.WMS.MobileApp.Model.MobileServer MobileServerInProcess
        {
            get => mobileServerInProcess;
            set { Set(ref mobileServerInProcess, value); }
        }

        /// <summary>
        /// Für den neuen Weg über den Anmeldeservice verwenden wir eine lokale Liste
        /// </summary>
        /// <param name="logger">Protokollierung</param>
        /// <param name="authorizationDomain">Anmeldedomäne</param>
        /// <param name="settingsData">Daten mit gespeicherten Einstellungen</param>
        /// <param name="findAllBenutzerServiceRequest">Daten von Webservice Verbindung zum Anmeldedienst</param>
        public Startup(ISettingsData settingsData, ITestIpServiceRequest testIpServiceRequest, IUserState userState, ILogger logger, IAuthorizationDomain authorizationDomain, 
            IFindAllBenutzerServiceRequest findAllBenutzerServiceRequest)
        {
            this.FindAllBenutzerServiceRequest = findAllBenutzerServiceRequest ?? throw new ArgumentNullException(nameof(findAllBenutzerServiceRequest));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.TestIpServiceRequest = testIpServiceRequest ?? throw new ArgumentNullException(nameof(testIpServiceRequest));

            this.userState = userState ?? throw new ArgumentNullException(nameof(userState));

            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.authorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));

            // CurrentUser starts as an empty Benutzer rather than null, so Login can read
            // LoginName before any user has been loaded.
            currentUser = new Benutzer();

            this.settingsData.OnCurrentMobileServerChanged += SettingsData_OnCurrentMobileServerChanged;
            // Without a server list, no CollectionChanged handler is attached. Dispose repeats
            // this null check before detaching.
            if (this.settingsData.MobileServers != null)
            {
                this.settingsData.MobileServers.CollectionChanged += SettingsData_MobileServers_CollectionChanged;
            }
            FindAllBenutzerServiceRequest.OnSucceeded += FindAllBenutzerServiceRequest_OnSucceeded;
        }


        public ITestIpServiceRequest TestIpServiceRequest { get; set; }

        #region Processor

        /**
         * Testet die Url.
         */
        public void TestUrl()
        {
            // As in SettingsDomain, this tests the URL of the server being entered, before it has
            // been saved.
            TestIpServiceRequest.Url = MobileServerInProcess.Url;
            TestIpServiceRequest.Refresh();
        }


        /// <summary>
        /// Durchführen des login mit dem angegebenen Passwort.
        /// </summary>
        /// <param name="password">Passwort zur Anmeldung</param>
        public void Login(string password)
        {
            // The login name comes from CurrentUser, so the user last chosen by the selection
            // logic or the page is the one sent with the password.
            authorizationDomain.Login(CurrentUser.LoginName, password);
        }


        /**
         * Authentifizierung über gespeicherten Token.
         */
        public void AuthorizeByToken()
        {
            authorizationDomain.LoginByAuthorizationToken();
        }

        /// <summary>
        /// Liste der Benutzer vom Anmelde Service laden
        /// </summary>
        public void GetUsers()
        {
            // CurrentUser is not chosen here but in FindAllBenutzerServiceRequest_OnSucceeded.
            FindAllBenutzerServiceRequest.Refresh();
        }



        public void SelectSettings()
        {
            OnSettingsSelected?.Invoke();

        }

        /**
         * Speichern des Mobile Server in der Einstellungsliste.
         */
        public void SaveMobileServerInProcess()
        {
            // The server is saved, then made current, then signalled. StartupController answers
            // OnMobileServerSelected by opening the login page.
            SettingsData.SaveMobileServer(MobileServerInProcess);
            SettingsData.CurrentMobileServer = MobileServerInProcess;

            OnMobileServerSelected?.Invoke();
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The three handlers attached in the constructor are removed here, so SettingsData and
            // the request no longer reference this domain.
            if (disposing)
            {
                settingsData.OnCurrentMobileServerChanged -= SettingsData_OnCurrentMobileServerChanged;

                if (settingsData.MobileServers != null)
                {
                    settingsData.MobileServers.CollectionChanged -= SettingsData_MobileServers_CollectionChanged;
                }

                FindAllBenutzerServiceRequest.OnSucceeded -= FindAllBenutzerServiceRequest_OnSucceeded;
            }

            base.Dispose(disposing);
        }

        /**
         * Event für die Änderung des mobile servers.
         */
        private void SettingsData_OnCurrentMobileServerChanged()
        {
            // A server change invalidates both the loaded users and the chosen user, so both are
            // reset.
            FindAllBenutzerServiceRequest.ResultList?.Clear();

            CurrentUser = new Benutzer();
        }

        /**
         * Event für den Mobile Server.
         */
        private void SettingsData_MobileServers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the server list raises a change for SelectedMobileServer, because its
            // getter searches that list and may now return another instance or null.
            OnPropertyChanged(nameof(SelectedMobileServer));
        }


        /**
         * Event für den Request.
         */
        private void FindAllBenutzerServiceRequest_OnSucceeded()
        {
            // A null ResultList leaves CurrentUser unchanged. Otherwise each step runs only while
            // CurrentUser has no login name. First, the user whose login name equals the current
            // server's LastLoginUserName. Then, a user equal to CurrentUser. Finally, the first
            // user in the list. Example: with users "a" and "b" and a last login name of "b", "b"
            // is chosen. With "c", the first step finds nothing and the last step picks "a". An
            // empty list leaves CurrentUser null.
            var serviceBenutzer = FindAllBenutzerServiceRequest.ResultList;

            if (serviceBenutzer != null)
            {
                if (CurrentUser?.LoginName == null)
                {
                    var lastLoginUserName = SettingsData?.CurrentMobileServer?.LastLoginUserName;

                    if (lastLoginUserName != null)
                    {
                        CurrentUser = serviceBenutzer.FirstOrDefault(u => u.LoginName == lastLoginUserName);
                    }
                }

                if (CurrentUser?.LoginName == null)
                {
                    CurrentUser = serviceBenutzer.FirstOrDefault(u => u.Equals(CurrentUser));
                }

                if (CurrentUser?.LoginName == null)
                {
                    CurrentUser = serviceBenutzer.FirstOrDefault();
                }
            }
        }

        #endregion
    }
}
