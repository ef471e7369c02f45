/*
 * Drives the main menu page. Fixed captions are localized once, and each process button gets a
 * command that forwards to the application controller; logout goes to the authorization domain
 * instead. Dynamic state is kept in step with events: the logout caption, the login flag,
 * Bluetooth and keyboard status, and which process buttons are shown. Settings and Bluetooth
 * handlers live from construction until Dispose. User-state handlers are attached in OnAppearing
 * and detached in OnDisappearing, so rights and login changes are only observed while the page is
 * shown and are re-read on each appearance. Button visibility follows the user's rights, and the
 * three picking buttons also depend on shipping-process options.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using AutoMapper;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel
{
	public class MenuViewModel : PageViewModel
	{
		/// <summary>
		/// Services injected through the constructor; each is null-checked there and never
		/// reassigned.
		/// </summary>
		private readonly IApplicationController applicationController;
		private readonly IAuthorizationDomain authorizationDomain;
		private readonly IBluetoothService bluetoothService;
		private readonly IApplicationInfo applicationInfo;
		/// <summary>
		/// Backing fields for the bindable state. Their setters are private and go through Set, so
		/// only the Update methods in this class change them.
		/// </summary>
		private string logoutButtonText;
		private bool isUserLoggedIn;
		private string bluetoothStateText;
		private string keyboardStateText;
		/// <summary>
		/// Visibility flags start false and are recomputed from the user's rights. A button stays
		/// hidden whenever the user state or the matching right is missing.
		/// </summary>
		private bool isWareneingangButtonVisible;
		private bool isFreierWareneingangButtonVisible;
		private bool isPlusbuchungButtonVisible;
		private bool isInventurButtonVisible;
		private bool isSammelkommissionierungButtonVisible;
		private bool isInformationenButtonVisible;
		private bool isEinlagerungButtonVisible;
		private bool isNachschubButtonVisible;
		private bool isSammelumlagerungButtonVisible;
		private bool isUmlagerungButtonVisible;
		private bool isMinusbuchungButtonVisible;
		private bool isBoxenFuellenButtonVisible;
		private bool isRollendeKommissionierungButtonVisible;
		private bool isArtikelzustandButtonVisible;

		public MenuViewModel(IPageViewModelParams parameters,
				IApplicationController applicationController,
				IAuthorizationDomain authorizationDomain,
				IBluetoothService bluetoothService,
				IApplicationInfo applicationInfo)
			: base(parameters)
		{
			// Null arguments throw before any event subscription is made, so a failed construction
			// leaves no handler attached to a shared service.
			this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
			this.authorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));

			// SettingsData is subscribed for the whole lifetime of the view model; Dispose removes
			// the handler again.
			SettingsData.PropertyChanged += SettingsData_PropertyChanged;

			this.bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
			this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));

			// Connection changes of single devices and changes of the overall Bluetooth state both
			// end in UpdateBluetoothStateText.
			bluetoothService.PropertyChanged += BluetoothService_PropertyChanged;
			bluetoothService.OnDeviceConnectionStateChanged += BluetoothService_OnDeviceConnectionStateChanged;

			// The paired-device list may be null, so its handler is attached only when it exists.
			// Dispose repeats the same check before detaching.
			if (bluetoothService.BoundedDeviceList != null)
				bluetoothService.BoundedDeviceList.CollectionChanged += BluetoothService_BoundedDeviceList_CollectionChanged;

			// These captions are get-only and set once here. They raise no change notification, so
			// they keep the language in effect at construction.
			Title = LocalizationProvider.Localize("Menu_title");
			SettingsButtonText = LocalizationProvider.Localize("Menu_Settings_Button_Title");
			DashboardButtonText = LocalizationProvider.Localize("Menu_Dashboard_Button_Title");
			BluetoothTitle = LocalizationProvider.Localize("Menu_Bluetooth_Title");
			KeyboardTitle = LocalizationProvider.Localize("Menu_Keyboard_Title");
			InformationenButtonText = LocalizationProvider.Localize("Menu_Informationen_Button_Title");
			MinusbuchungButtonText = LocalizationProvider.Localize("Menu_Minusbuchung_Button_Title");
			PlusbuchungButtonText = LocalizationProvider.Localize("Menu_Plusbuchung_Button_Title");
			UmlagerungButtonText = LocalizationProvider.Localize("Menu_Umlagerung_Button_Title");
			SammelumlagerungButtonText = LocalizationProvider.Localize("Menu_Sammelumlagerung_Button_Title");
			NachschubButtonText = LocalizationProvider.Localize("Menu_Nachschub_Button_Title");
			EinlagerungButtonText = LocalizationProvider.Localize("Menu_Einlagerung_Button_Title");
			WareneingangButtonText = LocalizationProvider.Localize("Menu_Wareneingang_Button_Title");
			FreierWareneingangButtonText = LocalizationProvider.Localize("Menu_FreierWareneingang_Button_Title");
			SammelkommissionierungButtonText = LocalizationProvider.Localize("Menu_Sammelkommissionierung_Button_Title");
			BoxenFuellenButtonText = LocalizationProvider.Localize("Menu_BoxenFuellen_Button_Title");
			RollendeKommissionierungButtonText = LocalizationProvider.Localize("Menu_RollendeKommissionierung_Button_Title");
			InventurButtonText = LocalizationProvider.Localize("Menu_Inventur_Button_Title");
			ArtikelzustandButtonText = LocalizationProvider.Localize("Menu_Artikelzustand");

			// Initial sync of all dynamic state, so bindings show correct values before the first
			// OnAppearing and before any event arrives.
			UpdateLogoutButtonText();
			UpdateUserState();
			UpdateBluetoothStateText();
			UpdateKeyboardStateText();
			UpdateProcessButtonsVisibility();

			// Logout is handled by the authorization domain. The remaining commands only ask the
			// application controller to navigate to the matching page.
			LogoutCommand = CreateCommand(this.authorizationDomain.Logout, nameof(LogoutCommand));
			SettingsCommand = CreateCommand(this.applicationController.NavigateToSettings, nameof(SettingsCommand));
			DashboardCommand = CreateCommand(this.applicationController.NavigateToDashboard, nameof(DashboardCommand));
			WareneingangCommand = CreateCommand(this.applicationController.NavigateToWareneingang, nameof(WareneingangCommand));
			FreierWareneingangCommand = CreateCommand(this.applicationController.NavigateToFreierWareneingang, nameof(FreierWareneingangCommand));
			PlusbuchungCommand = CreateCommand(this.applicationController.NavigateToPlusbuchung, nameof(PlusbuchungCommand));
			MinusbuchungCommand = CreateCommand(this.applicationController.NavigateToMinusbuchung, nameof(MinusbuchungCommand));
			SammelkommissionierungCommand = CreateCommand(this.applicationController.NavigateToSammelkommissionierung, nameof(SammelkommissionierungCommand));
			BoxenFuellenCommand = CreateCommand(this.applicationController.NavigateToBoxenFuellen, nameof(BoxenFuellenCommand));
			RollendeKommissionierungCommand = CreateCommand(this.applicationController.NavigateToRollendeKommissionierung, nameof(RollendeKommissionierungCommand));
			InventurCommand = CreateCommand(this.applicationController.NavigateToInventur, nameof(InventurCommand));
			ArtikelzustandCommand = CreateCommand(this.applicationController.NavigateToArtikelzustand, nameof(ArtikelzustandCommand));
			InformationenCommand = CreateCommand(this.applicationController.NavigateToInformationenStartPage, nameof(InformationenCommand));
			UmlagerungCommand = CreateCommand(this.applicationController.NavigateToUmlagerung, nameof(UmlagerungCommand));
			EinlagerungCommand = CreateCommand(this.applicationController.NavigateToEinlagerung, nameof(EinlagerungCommand));
			SammelUmlagerungCommand = CreateCommand(this.applicationController.NavigateToSammelUmlagerung, nameof(SammelUmlagerungCommand));
			NachschubCommand = CreateCommand(this.applicationController.NavigateToNachschub, nameof(NachschubCommand));
		}

		public string BluetoothTitle { get; }

		public string KeyboardTitle { get; set; }

		public string KeyboardStateText
		{
			get => keyboardStateText;
			private set => Set(ref keyboardStateText, value, false, nameof(KeyboardStateText));
		}

		public string BluetoothStateText
		{
			get => bluetoothStateText;
			private set => Set(ref bluetoothStateText, value, false, nameof(BluetoothStateText));
		}

		public bool IsUserLoggedIn
		{
			get => isUserLoggedIn;
			private set => Set(ref isUserLoggedIn, value, false, nameof(IsUserLoggedIn));
		}

		public string DashboardButtonText { get; }

		public string SettingsButtonText { get; }

		public string PlusbuchungButtonText { get; }

		public bool IsPlusbuchungButtonVisible
		{
			get => isPlusbuchungButtonVisible;
			private set => Set(ref isPlusbuchungButtonVisible, value, false, nameof(IsPlusbuchungButtonVisible));
		}

		public string WareneingangButtonText { get; }

		public string FreierWareneingangButtonText { get; }

		public bool IsWareneingangButtonVisible
		{
			get => isWareneingangButtonVisible;
			private set => Set(ref isWareneingangButtonVisible, value, false, nameof(IsWareneingangButtonVisible));
		}

		public bool IsFreierWareneingangButtonVisible
		{
			get => isFreierWareneingangButtonVisible;
			private set => Set(ref isFreierWareneingangButtonVisible, value, false, nameof(IsFreierWareneingangButtonVisible));
		}

		public string InventurButtonText { get; }

		public bool IsInventurButtonVisible
		{
			get => isInventurButtonVisible;
			private set => Set(ref isInventurButtonVisible, value, false, nameof(IsInventurButtonVisible));
		}

		public string SammelkommissionierungButtonText { get; }

		public bool IsSammelkommissionierungButtonVisible
		{
			get => isSammelkommissionierungButtonVisible;
			private set => Set(ref isSammelkommissionierungButtonVisible, value, false, nameof(IsSammelkommissionierungButtonVisible));
		}

		public string BoxenFuellenButtonText { get; }

		public bool IsBoxenFuellenButtonVisible
		{
			get => isBoxenFuellenButtonVisible;
			private set => Set(ref isBoxenFuellenButtonVisible, value, false, nameof(IsBoxenFuellenButtonVisible));
		}

		public string RollendeKommissionierungButtonText { get; }

		public bool IsRollendeKommissionierungButtonVisible
		{
			get => isRollendeKommissionierungButtonVisible;
			private set => Set(ref isRollendeKommissionierungButtonVisible, value, false, nameof(IsRollendeKommissionierungButtonVisible));
		}

		public string EinlagerungButtonText { get; }

		public bool IsEinlagerungButtonVisible
		{
			get => isEinlagerungButtonVisible;
			private set => Set(ref isEinlagerungButtonVisible, value, false, nameof(IsEinlagerungButtonVisible));
		}

		public string NachschubButtonText { get; }

		public bool IsNachschubButtonVisible
		{
			get => isNachschubButtonVisible;
			private set => Set(ref isNachschubButtonVisible, value, false, nameof(IsNachschubButtonVisible));
		}

		public string SammelumlagerungButtonText { get; }

		public bool IsSammelumlagerungButtonVisible
		{
			get => isSammelumlagerungButtonVisible;
			private set => Set(ref isSammelumlagerungButtonVisible, value, false, nameof(IsSammelumlagerungButtonVisible));
		}

		public string UmlagerungButtonText { get; set; }

		public bool IsUmlagerungButtonVisible
		{
			get => isUmlagerungButtonVisible;
			private set => Set(ref isUmlagerungButtonVisible, value, false, nameof(IsUmlagerungButtonVisible));
		}

		public string MinusbuchungButtonText { get; }

		public bool IsMinusbuchungButtonVisible
		{
			get => isMinusbuchungButtonVisible;
			private set => Set(ref isMinusbuchungButtonVisible, value, false, nameof(IsMinusbuchungButtonVisible));
		}

		public string InformationenButtonText { get; }

		public bool IsInformationenButtonVisible
		{
			get => isInformationenButtonVisible;
			private set => Set(ref isInformationenButtonVisible, value, false, nameof(IsInformationenButtonVisible));
		}

		public string ArtikelzustandButtonText { get; }

		public bool IsArtikelzustandButtonVisible
		{
			get => isArtikelzustandButtonVisible;
			private set => Set(ref isArtikelzustandButtonVisible, value, false, nameof(IsArtikelzustandButtonVisible));
		}

		public string LogoutButtonText
		{
			get => logoutButtonText;
			private set => Set(ref logoutButtonText, value, false, nameof(LogoutButtonText));
		}

		public RelayCommand LogoutCommand { get; }

		public RelayCommand SettingsCommand { get; }

		public RelayCommand DashboardCommand { get; }

		public RelayCommand WareneingangCommand { get; }

		public RelayCommand FreierWareneingangCommand { get; }

		public RelayCommand PlusbuchungCommand { get; }

		public RelayCommand MinusbuchungCommand { get; }

		public RelayCommand UmlagerungCommand { get; set; }

		public RelayCommand SammelUmlagerungCommand { get; set; }

		public RelayCommand EinlagerungCommand { get; set; }

		public RelayCommand SammelkommissionierungCommand { get; }

		public RelayCommand BoxenFuellenCommand { get; }

		public RelayCommand RollendeKommissionierungCommand { get; }

		public RelayCommand InventurCommand { get; }

		public RelayCommand InformationenCommand { get; }

		public RelayCommand ArtikelzustandCommand { get; }

		public RelayCommand NachschubCommand { get; set; }

		/// <summary>
		/// Undoes exactly the subscriptions made in the constructor. The user-state handlers are
		/// not touched here because OnDisappearing already detaches them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
				bluetoothService.PropertyChanged -= BluetoothService_PropertyChanged;
				bluetoothService.OnDeviceConnectionStateChanged -= BluetoothService_OnDeviceConnectionStateChanged;

				if (bluetoothService.BoundedDeviceList != null)
					bluetoothService.BoundedDeviceList.CollectionChanged -= BluetoothService_BoundedDeviceList_CollectionChanged;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// State is re-read first because user-state changes made while the page was hidden were
		/// not observed. Then the handlers are attached.
		/// </summary>
		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			UpdateUserState();
			UpdateLogoutButtonText();
			UpdateProcessButtonsVisibility();
			// Each attach here is paired with a detach in OnDisappearing, which keeps one
			// subscription per visible period instead of one more per appearance.
			UserStateViewModel.PropertyChanged += UserStateViewModel_OnPropertyChanged;
			// The handler is attached to the UserState instance that is current at this moment.
			UserStateViewModel.UserState.PropertyChanged += UserState_OnPropertyChanged;
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			UserStateViewModel.PropertyChanged -= UserStateViewModel_OnPropertyChanged;
			UserStateViewModel.UserState.PropertyChanged -= UserState_OnPropertyChanged;
		}

		/// <summary>
		/// A Username change rebuilds the logout caption, and an IsLoggedIn change refreshes the
		/// login flag. All other properties are ignored.
		/// </summary>
		private void UserStateViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(UserStateViewModel.Username))
				UpdateLogoutButtonText();
			else if (e.PropertyName == nameof(UserStateViewModel.IsLoggedIn))
				UpdateUserState();
		}

		/// <summary>
		/// A rights change recomputes every button, including the picking buttons. An options
		/// change only recomputes the three picking buttons, because they are the only ones that
		/// read options.
		/// </summary>
		private void UserState_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(UserState.Rechte))
				UpdateProcessButtonsVisibility();
			else if (e.PropertyName == nameof(UserState.Options))
				UpdateKommProcessButtonsVisibility();
		}

		/// <summary>
		/// The user name is inserted into the localized template. With no user state or no user
		/// name the caption becomes null.
		/// </summary>
		private void UpdateLogoutButtonText()
		{
			LogoutButtonText = UserStateViewModel?.Username != null
				? string.Format(LocalizationProvider.Localize("Menu_Logout_Button_Title"), UserStateViewModel.Username)
				: null;
		}

		/// <summary>
		/// Falls back to false when there is no user-state view model.
		/// </summary>
		private void UpdateUserState() => IsUserLoggedIn = UserStateViewModel?.IsLoggedIn ?? false;

		/// <summary>
		/// Each button is shown only if the user state exists and grants the matching right. A null
		/// anywhere in the chain yields false through the null-coalescing fallback.
		/// </summary>
		private void UpdateProcessButtonsVisibility()
		{
			IsInformationenButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.InfoDialog) ?? false;
			IsMinusbuchungButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Minusbuchung) ?? false;
			IsPlusbuchungButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Plusbuchung) ?? false;
			IsUmlagerungButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Umlagerung) ?? false;
			IsSammelumlagerungButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.SammelUmlagerung) ?? false;
			IsNachschubButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Nachschub) ?? false;
			IsEinlagerungButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Einlagerung) ?? false;
			IsWareneingangButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Wareneingang) ?? false;
			IsFreierWareneingangButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.FreierWareneingang) ?? false;
			// The picking buttons are delegated because they need options as well as rights.
			// UserState_OnPropertyChanged reuses the same method for options changes.
			UpdateKommProcessButtonsVisibility();
			IsInventurButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Inventur) ?? false;
			IsArtikelzustandButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.Artikelzustand) ?? false;
		}

		/// <summary>
		/// Options are checked first. When they are non-null, UserStateViewModel and UserState are
		/// non-null too, so the later direct dereferences are reached only in that case. Example:
		/// with the Sammelkommissionierung and BoxenFuellen rights and only
		/// IstVersandboxenProzessAktiv set, both of those buttons show. RollendeKommissionierung
		/// stays hidden unless its right and one of the two RoKo options are set. With null options
		/// all three are hidden.
		/// </summary>
		private void UpdateKommProcessButtonsVisibility()
		{
			var options = UserStateViewModel?.UserState?.Options;
			IsSammelkommissionierungButtonVisible = options != null
				&& UserStateViewModel.UserState.HasRight(MobileRechtKey.Sammelkommissionierung)
				&& (options.IstVersandprozessEazyShippingAktiv || options.IstVersandboxenProzessAktiv);
			IsBoxenFuellenButtonVisible = options != null
				&& UserStateViewModel.UserState.HasRight(MobileRechtKey.BoxenFuellen)
				&& options.IstVersandboxenProzessAktiv;
			IsRollendeKommissionierungButtonVisible = options != null
				&& UserStateViewModel.UserState.HasRight(MobileRechtKey.RollendeKommissionierung)
				&& (options.IstVersandboxenProzessmitRoKoAktiv || options.IstVersandprozessRoKoAktiv);
		}

		/// <summary>
		/// Only BluetoothState changes matter here. The update is dispatched to the main thread so
		/// that the bound text is changed there and not on the thread that raised the event.
		/// </summary>
		private void BluetoothService_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(BluetoothService.BluetoothState))
				DispatchToMainThread(UpdateBluetoothStateText);
		}

		/// <summary>
		/// The device and its new state are ignored; the text is recomputed from the service as a
		/// whole.
		/// </summary>
		private void BluetoothService_OnDeviceConnectionStateChanged(BluetoothBoundedDevice device, BluetoothBoundedDevice.DeviceConnectionState connectionState)
			=> DispatchToMainThread(UpdateBluetoothStateText);

		/// <summary>
		/// Checks run in order of precedence: not available, disabled, no paired devices, any
		/// device connected, otherwise not connected. Example: Bluetooth enabled with two paired
		/// devices, none connected, gives the NotConnected text.
		/// </summary>
		private void UpdateBluetoothStateText()
		{
			if (bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.NotAvailable)
				BluetoothStateText = LocalizationProvider.Localize("Menu_BluetoothState_NotAvailable");
			else if (bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.Disabled)
				BluetoothStateText = LocalizationProvider.Localize("Menu_BluetoothState_Disabled");
			else if (bluetoothService.BoundedDeviceList.Count == 0)
				BluetoothStateText = LocalizationProvider.Localize("Menu_BluetoothState_NoDevices");
			else if (bluetoothService.IsThereAConnectedDevice())
				BluetoothStateText = LocalizationProvider.Localize("Menu_BluetoothState_Connected");
			else
				BluetoothStateText = LocalizationProvider.Localize("Menu_BluetoothState_NotConnected");
		}

		/// <summary>
		/// Adding or removing a paired device can move the status between NoDevices and the
		/// connected or not-connected texts.
		/// </summary>
		private void BluetoothService_BoundedDeviceList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
			=> DispatchToMainThread(UpdateBluetoothStateText);

		/// <summary>
		/// Picks the On or Off text key from the current KeyboardVisible setting.
		/// </summary>
		private void UpdateKeyboardStateText()
		{
			var isKeyboardVisible = SettingsData.KeyboardVisible;
			var textKey = isKeyboardVisible ? "Menu_Keyboard_State_On" : "Menu_Keyboard_State_Off";

			KeyboardStateText = LocalizationProvider.Localize(textKey);
		}

		/// <summary>
		/// Only the KeyboardVisible setting affects the menu; other settings changes are ignored.
		/// </summary>
		private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals(nameof(SettingsData.KeyboardVisible)))
				UpdateKeyboardStateText();
		}
	}
}
