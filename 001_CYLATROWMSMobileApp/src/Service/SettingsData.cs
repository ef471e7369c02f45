/*
 * Holds the app's user settings and the list of known mobile servers, and persists each through
 * IStorage under fixed string keys. The constructor builds the six dashboard widgets with their
 * default grid positions and then calls LoadFromStorage. That method fills the backing fields
 * directly, so no setter runs while loading. Afterwards each property setter writes its value back
 * to storage. Server edits go through SetCurrentMobileServerProperty, which updates both the
 * current server and its entry in MobileServers, matched by Identifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Service
{
    public class SettingsData: ObservableObject, ISettingsData
    {
        /// <inheritdoc />
        public event Action OnCurrentMobileServerChanged;
        /// <inheritdoc />
        public MobileServer CurrentMobileServer
        {
            get => currentMobileServer;
            // The order is Set, then OnCurrentMobileServerChanged, then the save. The event fires
            // and the value is saved even when the same server is assigned again.
            set
            {
                Set(ref currentMobileServer, value);
                OnCurrentMobileServerChanged?.Invoke();
                storage.SaveObject("CurrentMobileServer", value);
            }
        }
        /// <inheritdoc />
        public ObservableCollection<MobileServer> MobileServers => mobileServers;
        /// <inheritdoc/>
        public int ConnectionTimeout
        {
            get => connectionTimeout;
            set
            {
                // The value is saved on every assignment, whether or not Set saw a change. The
                // setters down to EingabeLayout follow the same pattern.
                Set(ref connectionTimeout, value);
                storage.SaveInt("ConnectionTimeout", value);
            }
        }
        /// <inheritdoc />
        public int BoxenBestaetigungDuration
        {
            get => boxenBestaetigungDuration;
            set
            {
                Set(ref boxenBestaetigungDuration, value);
                storage.SaveInt("BoxenBestaetigungDuration", value);
            }
        }
        /// <inheritdoc />
        public bool AutoBoxenBestaetigungEnabled
        {
            get => autoBoxenBestaetigungEnabled;
            set
            {
                Set(ref autoBoxenBestaetigungEnabled, value);
                // The storage key is "AutoBoxenBestaetigung", not the property name.
                // LoadFromStorage reads the same key, so both places must change together.
                storage.SaveBool("AutoBoxenBestaetigung", value);
            }
        }
        /// <inheritdoc/>
        public BluetoothDeviceDescription LatestBluetoothDevice
        {
            get => latestBluetoothDevice;
            set
            {
                Set(ref latestBluetoothDevice, value);
                storage.SaveObject("LatestBluetoothDevice", value);
            }
        }
        /// <inheritdoc/>
        public bool BluetoothAutoConnectionEnabled
        {
            get => bluetoothAutoConnectionEnabled;
            set
            {
                Set(ref bluetoothAutoConnectionEnabled, value);
                storage.SaveBool("BluetoothAutoConnectionEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool AutoFocusEnabled
        {
            get => autoFocusEnabled;
            set
            {
                Set(ref autoFocusEnabled, value);
                storage.SaveBool("AutoFocusEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool SpeakerEnabled
        {
            get => speakerEnabled;
            set
            {
                Set(ref speakerEnabled, value);
                storage.SaveBool("SpeakerEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool ControlSoundEnabled
        {
            get => controlSoundEnabled;
            set
            {
                Set(ref controlSoundEnabled, value);
                storage.SaveBool("ControlSoundEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool ReadySoundEnabled
        {
            get => readySoundEnabled;
            set
            {
                Set(ref readySoundEnabled, value);
                storage.SaveBool("ReadySoundEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool ErrorSoundEnabled
        {
            get => errorSoundEnabled;
            set
            {
                Set(ref errorSoundEnabled, value);
                storage.SaveBool("ErrorSoundEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool ConfirmationSoundEnabled
        {
            get => confirmationSoundEnabled;
            set
            {
                Set(ref confirmationSoundEnabled, value);
                storage.SaveBool("ConfirmationSoundEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool KeyboardVisible
        {
            get => keyboardVisible;
            set
            {
                Set(ref keyboardVisible, value);
                storage.SaveBool("KeyboardVisible", value);
            }
        }
        /// <inheritdoc/>
        public bool QuantityPrefixEnabled
        {
            get => quantityPrefixEnabled;
            set
            {
                Set(ref quantityPrefixEnabled, value);
                storage.SaveBool("QuantityPrefixEnabled", value);
            }
        }
        /// <inheritdoc/>
        public bool NumPadAutoOpenEnabled
        {
            get => numPadAutoOpenEnabled;
            set
            {
                Set(ref numPadAutoOpenEnabled, value);
                storage.SaveBool("NumPadAutoOpenEnabled", value);
            }
        }
        /// <inheritdoc/>
        public MengenEingabeLayout EingabeLayout
        {
            get => eingabeLayout;
            set
            {
                Set(ref eingabeLayout, value);
                // The setting is stored as the enum's integer value, so renumbering or reordering
                // MengenEingabeLayout members would make saved settings load as a different
                // layout.
                storage.SaveInt("EingabeLayout", (int)value);
            }
        }
        /// <inheritdoc/>
        public CategoryWidget Pickliste { get; }
        /// <inheritdoc/>
        public DateTimeWidget Paket { get; }
        /// <inheritdoc/>
        public DateTimeWidget Auftrag { get; }
        /// <inheritdoc/>
        public Widget Inventur { get; }
        /// <inheritdoc/>
        public CategoryWidget Versandboxen { get; }
        /// <inheritdoc/>
        public CategoryWidget Pickwagen { get; }
        /// <inheritdoc/>
        public NachschubSortierung NachschubSortierung
        {
            get => nachschubSortierung;
            set
            {
                // From here on, setters save only when Set reports a change, so assigning the
                // current value writes nothing. The enum is again stored as its integer.
                if (Set(ref nachschubSortierung, value))
                {
                    storage.SaveInt("NachschubSortierung", (int) value);
                }
            }
        }
        /// <inheritdoc/>
        public SortDirection NachschubSortierungReihenfolge
        {
            get => nachschubSortierungReihenfolge;
            set
            {
                if (Set(ref nachschubSortierungReihenfolge, value))
                {
                    storage.SaveInt("NachschubSortierungReihenfolge", (int) value);
                }
            }
        }

        public bool NachschubPlatzSortEinlagerungsdatumEnabled
        {
            get => nachschubPlatzSortEinlagerungsdatumEnabled;
            set
            {
                if (Set(ref nachschubPlatzSortEinlagerungsdatumEnabled, value))
                {
                    storage.SaveBool("NachschubPlatzSortEinlagerungsdatumEnabled", value);
                }
            }
        }
        /// <summary>
        /// Keep the storage key "FeedbackSendAnonymisedEnabled" when renaming, or stored values stop loading.
        /// </summary>
        public bool FeedbackSendAnonymisedEnabled
        {
            get => feedbackSendAnonymisedEnabled;
            set
            {
                if (Set(ref feedbackSendAnonymisedEnabled, value))
                {
                    storage.SaveBool("FeedbackSendAnonymisedEnabled", value);
                }
            }
        }

        #region Fields

        /// <summary>
        /// The single persistence backend for the settings, the widgets and the server list; it is
        /// set once in the constructor and is never null.
        /// </summary>
        private readonly IStorage storage;

        private int boxenBestaetigungDuration;

        private int connectionTimeout;
        private bool confirmationSoundEnabled;
        private bool autoFocusEnabled;

        private bool controlSoundEnabled;

        /// <summary>
        /// After loading, this field refers to the entry in mobileServers with the same Identifier
        /// when one exists, so a change made through either reference is seen through the other.
        /// </summary>
        private MobileServer currentMobileServer;

        /// <summary>
        /// SaveMobileServer and RemoveMobileServer change this collection in place, so
        /// MobileServers bindings see the changes. It is replaced only in LoadFromStorage.
        /// </summary>
        private ObservableCollection<MobileServer> mobileServers;
        private bool errorSoundEnabled;

        private MengenEingabeLayout eingabeLayout;

        private bool bluetoothAutoConnectionEnabled;
        private bool keyboardVisible;

        private BluetoothDeviceDescription latestBluetoothDevice;

        private bool quantityPrefixEnabled;

        private bool readySoundEnabled;

        private bool numPadAutoOpenEnabled;

        private bool speakerEnabled;

        private bool autoBoxenBestaetigungEnabled;

        private NachschubSortierung nachschubSortierung;

        private SortDirection nachschubSortierungReihenfolge;

        private bool nachschubPlatzSortEinlagerungsdatumEnabled;
        private bool feedbackSendAnonymisedEnabled;
        #endregion

        public SettingsData(IStorage storage)
        {
            // A missing storage fails here, before any widget is built or any value is loaded.
            this.storage = storage ?? throw new ArgumentNullException(nameof(storage));
            // The widgets must exist before LoadFromStorage runs, because it calls each one's
            // LoadFromStorage. The defaults lay them out two columns wide and three rows deep,
            // from Pickliste at column 0, row 0 to Pickwagen at column 1, row 2.
            Pickliste = new CategoryWidget(storage, nameof(Pickliste), defaultColumnValue: 0, defaultRowValue: 0, 
                defaultWidgetTypeValue: WidgetType.Bar);
            Paket = new DateTimeWidget(storage, nameof(Paket), defaultColumnValue: 1, defaultRowValue: 0, 
                defaultIntervalValue: 7, defaultStepValue: TimeInterval.Day);
            Auftrag = new DateTimeWidget(storage, nameof(Auftrag), defaultColumnValue: 0, defaultRowValue: 1, 
                defaultIntervalValue: 7, defaultStepValue: TimeInterval.Day);
            Inventur = new Widget(storage, nameof(Inventur), defaultColumnValue: 1, defaultRowValue: 1);
            Versandboxen = new CategoryWidget(storage, nameof(Versandboxen), defaultColumnValue: 0, defaultRowValue: 2, 
                defaultWidgetTypeValue: WidgetType.Pie);
            Pickwagen = new CategoryWidget(storage, nameof(Pickwagen), defaultColumnValue: 1, defaultRowValue: 2, 
                defaultWidgetTypeValue: WidgetType.Pie);
            LoadFromStorage();
        }

        /// <inheritdoc/>
        public bool HasMobileServer()
        {
            // Only checks that a server is selected; HasMobileServerWithToken also requires a
            // token.
            return currentMobileServer != null;
        }

        /// <inheritdoc/>
        public bool HasMobileServerWithToken()
        {
            // Returns false when no server is current or when its Token is null or empty.
            if (!HasMobileServer())
            {
                return false;
            }

            return !string.IsNullOrEmpty(currentMobileServer.Token);
        }

        /// <inheritdoc/>
        public void SaveMobileServer(MobileServer mobileServer)
        {
            // Removing by Identifier before adding keeps one entry per Identifier in this method's
            // result; an edited server moves to the end of the list.
            RemoveMobileServerByIdentifier(mobileServer);
            mobileServers.Add(mobileServer);
            storage.SaveObject("MobileServers", mobileServers);
            // If the saved server is the current one, assigning through the setter swaps in the
            // new instance, fires OnCurrentMobileServerChanged and saves "CurrentMobileServer".
            if (CurrentMobileServer?.Identifier == mobileServer.Identifier)
            {
                CurrentMobileServer = mobileServer;
            }
        }
        /// <inheritdoc/>
        public void RemoveMobileServer(MobileServer mobileServer)
        {
            // Matches by Identifier, not by reference, and leaves CurrentMobileServer unchanged
            // even if it is the removed server.
            RemoveMobileServerByIdentifier(mobileServer);
            storage.SaveObject("MobileServers", mobileServers);
        }

        /// <inheritdoc/>
        public void SetCurrentMobileServerToken(string token)
        {
            // A null token clears Token and the cached display name, email, Firma, Telefon and
            // AuthId, but keeps LastLoginUserName.
            if (token == null)
            {
                SetCurrentMobileServerProperty(server =>
                {
                    server.Token = null;
                    server.LastLoginUserDisplayName = null;
                    server.LastLoginUserEmail = null;
                    server.LastLoginUserFirma = null;
                    server.LastLoginUserTelefon = null;
                    server.LastLoginUserAuthId = null;
                });
                return;
            }

            // A non-null token replaces only Token; the cached user details stay.
            SetCurrentMobileServerProperty(server => { server.Token = token; });
        }

        /// <inheritdoc/>
        public void SetCurrentMobileServerLastLoginUserName(string userName)
        {
            // With the same name nothing changes and the stored contact details stay. A different
            // name clears them, so details recorded for the previous name are dropped. With no
            // current server the comparison is false, and only the save of a null
            // "CurrentMobileServer" runs.
            if (CurrentMobileServer?.LastLoginUserName?.Equals(userName) == true)
            {
                return;
            }

            SetCurrentMobileServerProperty(server =>
            {
                server.LastLoginUserName = userName;
                server.LastLoginUserDisplayName = null;
                server.LastLoginUserEmail = null;
                server.LastLoginUserFirma = null;
                server.LastLoginUserTelefon = null;
                server.LastLoginUserAuthId = null;
            });
        }

        /// <inheritdoc/>
        public void SetCurrentMobileServerUserContactDetails(BenutzerContactDetails contactDetails)
        {
            // Null details leave the server unchanged. Otherwise all five contact fields are
            // overwritten, including with any null values in contactDetails.
            if (contactDetails == null)
            {
                return;
            }

            SetCurrentMobileServerProperty(server =>
            {
                server.LastLoginUserDisplayName = contactDetails.Name;
                server.LastLoginUserEmail = contactDetails.Email;
                server.LastLoginUserFirma = contactDetails.Firma;
                server.LastLoginUserTelefon = contactDetails.Telefon;
                server.LastLoginUserAuthId = contactDetails.AuthId;
            });
        }

        /// <inheritdoc/>
        public void SetCurrentMobileServerVersion(string version)
        {
            // The write is skipped when the version string is unchanged. The check compares
            // strings, so "2.4" and "2.4.0" count as different.
            if (CurrentMobileServer?.Version?.Equals(version) == true)
            {
                return;
            }

            SetCurrentMobileServerProperty(server => { server.Version = version; });
        }

        /// <inheritdoc/>
        public bool CurrentMobileServerVersionIsAtLeast(Version minVersion)
        {
            if (CurrentMobileServer == null)
            {
                return false;
            }

            // A server whose Url is the literal "Fake" passes every version check, even without a
            // stored version.
            if (CurrentMobileServer.Url == "Fake")
            {
                return true;
            }

            var version = CurrentMobileServer?.Version;
            if (version == null)
            {
                return false;
            }

            // A missing or unparsable version gives false, and a CompareTo result above -1 means
            // equal or newer. For example, against 2.4 the versions "2.4.1" and "2.4" give true
            // and "2.3.9" gives false.
            return Version.TryParse(version, out var parsedVersion) && parsedVersion.CompareTo(minVersion) > -1;
        }

        /// <summary>
        /// Saves "CurrentMobileServer" directly instead of using the setter, so
        /// OnCurrentMobileServerChanged does not fire. This save also runs when no server is
        /// current.
        /// </summary>
        private void SetCurrentMobileServerProperty(Action<MobileServer> propertyModificationAction)
        {
            SetMobileServerProperty(CurrentMobileServer, propertyModificationAction);
            storage.SaveObject("CurrentMobileServer", CurrentMobileServer);
        }

        private void SetMobileServerProperty(MobileServer mobileServer,
            Action<MobileServer> propertyModificationAction)
        {
            if (mobileServer == null)
            {
                return;
            }

            // The action runs on the given object and again on the list entry with the same
            // Identifier. These may be the same instance, in which case the second run assigns the
            // same values again.
            propertyModificationAction.Invoke(mobileServer);
            var updatedMobileServer = GetMobileServerInList(mobileServer);
            // The list is saved only when a matching entry exists. A server that is not in the
            // list changes in memory and under "CurrentMobileServer" only.
            if (updatedMobileServer != null)
            {
                propertyModificationAction.Invoke(updatedMobileServer);
                storage.SaveObject("MobileServers", mobileServers);
            }
        }

        private void RemoveMobileServerByIdentifier(MobileServer mobileServer)
        {
            // Only the first entry with a matching Identifier is removed; if none matches, nothing
            // happens.
            var mobileServerMatchingIdentifier = mobileServers.FirstOrDefault(ms => ms.Identifier == mobileServer.Identifier);
            if (mobileServerMatchingIdentifier != null)
            {
                mobileServers.Remove(mobileServerMatchingIdentifier);
            }
        }

        private MobileServer GetMobileServerInList(MobileServer reference)
        {
            // Returns the list's own instance rather than the reference passed in, or null when no
            // Identifier matches.
            return mobileServers.FirstOrDefault(m => m.Identifier == reference.Identifier);
        }

        /// <summary>
        /// Reads each setting into its backing field without going through the setters, so no
        /// setter writes back to storage while loading. Only the constructor calls this method.
        /// </summary>
        private void LoadFromStorage()
        {
            // The defaultValue arguments set the starting values. The two durations come from
            // Core.Config, and most switches start as true; AutoBoxenBestaetigung, Bluetooth
            // auto-connection, NumPadAutoOpen, the Einlagerungsdatum sort and
            // FeedbackSendAnonymised start as false.
            connectionTimeout = storage.LoadInt("ConnectionTimeout", defaultValue: Core.Config.ConnectTimeout);
            boxenBestaetigungDuration = storage.LoadInt("BoxenBestaetigungDuration", defaultValue: Core.Config.BoxenBestaetigungDurationDefault);
            autoBoxenBestaetigungEnabled = storage.LoadBool("AutoBoxenBestaetigung", defaultValue: false);
            latestBluetoothDevice = storage.LoadObject<BluetoothDeviceDescription>("LatestBluetoothDevice");
            bluetoothAutoConnectionEnabled = storage.LoadBool("BluetoothAutoConnectionEnabled", defaultValue: false);

            autoFocusEnabled = storage.LoadBool("AutoFocusEnabled", defaultValue: true);
            speakerEnabled = storage.LoadBool("SpeakerEnabled", defaultValue: true);

            controlSoundEnabled = storage.LoadBool("ControlSoundEnabled", defaultValue: true);
            readySoundEnabled = storage.LoadBool("ReadySoundEnabled", defaultValue: true);
            errorSoundEnabled = storage.LoadBool("ErrorSoundEnabled", defaultValue: true);
            confirmationSoundEnabled = storage.LoadBool("ConfirmationSoundEnabled", defaultValue: true);

            keyboardVisible = storage.LoadBool("KeyboardVisible", defaultValue: true);
            quantityPrefixEnabled = storage.LoadBool("QuantityPrefixEnabled", defaultValue: true);
            numPadAutoOpenEnabled = storage.LoadBool("NumPadAutoOpenEnabled", defaultValue: false);
            // These casts assume the stored numbers still follow the current enum numbering.
            eingabeLayout = (MengenEingabeLayout) storage.LoadInt("EingabeLayout",
                (int) MengenEingabeLayout.Layout1);

            nachschubSortierung = (NachschubSortierung) storage.LoadInt("NachschubSortierung",
                (int) NachschubSortierung.MengeUmzulagern);
            nachschubSortierungReihenfolge = (SortDirection) storage.LoadInt(
                "NachschubSortierungReihenfolge",
                (int) SortDirection.ASC);

            nachschubPlatzSortEinlagerungsdatumEnabled = storage.LoadBool("NachschubPlatzSortEinlagerungsdatumEnabled",
                defaultValue: false);
            
            feedbackSendAnonymisedEnabled = storage.LoadBool("FeedbackSendAnonymisedEnabled",
                defaultValue: false);

            Pickliste.LoadFromStorage();
            Paket.LoadFromStorage();
            Auftrag.LoadFromStorage();
            Inventur.LoadFromStorage();
            Versandboxen.LoadFromStorage();
            Pickwagen.LoadFromStorage();

            // When no list is stored, an empty collection is created, so mobileServers is never
            // null after loading.
            var mobileServerList = storage.LoadObject<List<MobileServer>>("MobileServers");
            if (mobileServerList == null)
            {
                mobileServers = new ObservableCollection<MobileServer>();
            }
            else
            {
                mobileServers = new ObservableCollection<MobileServer>(mobileServerList);
            }

            // The current server is stored separately from the list. It is resolved to the list's
            // own instance by Identifier; if it is absent from the list, it is added in memory
            // only, without saving "MobileServers".
            var currentMobileServer = storage.LoadObject<MobileServer>("CurrentMobileServer");
            if (currentMobileServer != null)
            {
                this.currentMobileServer = GetMobileServerInList(currentMobileServer);
                if (this.currentMobileServer == null)
                {
                    this.currentMobileServer = currentMobileServer;
                    mobileServers.Add(currentMobileServer);
                }

                // This runs only during construction, when no handler can be attached yet, so the
                // invocation finds no subscribers.
                OnCurrentMobileServerChanged?.Invoke();
            }
        }
    }
}
