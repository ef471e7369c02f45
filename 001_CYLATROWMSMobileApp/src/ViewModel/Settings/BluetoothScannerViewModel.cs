/*
 * Presents the Bluetooth scanner settings page by mirroring the service's bounded device list and
 * Bluetooth state into bindable properties. It also turns a tap on a device into a confirmation
 * alert. The constructor subscribes to the service's PropertyChanged and, when the list exists, to
 * its CollectionChanged. Those events rebuild the state text or the local sorted list, and Dispose
 * removes both subscriptions. A tapped device that is Connected gets a disconnect prompt; any
 * other state gets a connect prompt, and the service call runs only from the alert's positive
 * button.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using static CYLATRO.WMS.MobileApp.Service.BluetoothService;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class BluetoothScannerViewModel : PageViewModel
    {
        #region Fields

        private readonly IBluetoothService bluetoothService;

        private string bluetoothStateText;

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: the local collection and its handler must exist before
        /// UpdateBoundedDeviceList fills it, so that BoundedDeviceListIsEmpty is announced from the
        /// first fill on.
        /// </summary>
        public BluetoothScannerViewModel(IPageViewModelParams parameters, IBluetoothService bluetoothService)
            : base(parameters)
        {
            BoundedDeviceList = new ObservableCollection<BluetoothBoundedDeviceViewModel>();
            // Every Clear and Add raises CollectionChanged, so bindings re-read the computed
            // BoundedDeviceListIsEmpty, which has no setter of its own.
            BoundedDeviceList.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(BoundedDeviceListIsEmpty));

            this.bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
            this.bluetoothService.PropertyChanged += BluetoothService_PropertyChanged;

            // The service list is subscribed only if it exists when the constructor runs; Dispose
            // repeats the same null check before unsubscribing.
            if (this.bluetoothService.BoundedDeviceList != null)
            {
                this.bluetoothService.BoundedDeviceList.CollectionChanged += BluetoothService_BoundedDeviceList_CollectionChanged;
            }

            Title = LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_Title));
            // Both the explanation and the empty-list texts come from the service rather than the
            // localization provider, and they are read once here.
            ExplanationText = this.bluetoothService.GetExplanationText();
            OpenSettingsButtonText = LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_Open_Settings_Button_Text));
            AutoConnectText = LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AutoConnect_Text));
            BoundedDeviceListEmptyText = this.bluetoothService.GetBoundedDeviceListEmptyText();

            UpdateBluetoothStateText();
            UpdateBoundedDeviceList();

            OpenSettingsCommand = CreateCommand(this.bluetoothService.OpenSettings);
        }

        #endregion

        #region Properties

        public ObservableCollection<BluetoothBoundedDeviceViewModel> BoundedDeviceList { get; }

        /// <summary>
        /// The getter always returns null, and the setter raises PropertyChanged afterwards, so a
        /// bound list reads back no selection and the same row can be tapped again to fire the
        /// setter once more.
        /// </summary>
        public BluetoothBoundedDeviceViewModel SelectedItemInBoundedDeviceList
        {
            get => null;
            set
            {
                // A null value, as from the view clearing its selection, shows no alert and only
                // raises the notification.
                if (value != null)
                {
                    if (value.Device.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connected)
                    {
                        AskToDisconnect(value.Device);
                    }
                    else
                    {
                        AskToConnect(value.Device);
                    }
                }

                OnPropertyChanged(nameof(SelectedItemInBoundedDeviceList));
            }
        }

        public string BluetoothStateText { get => bluetoothStateText; set => Set(ref bluetoothStateText, value); }

        public string ExplanationText { get; }

        public string OpenSettingsButtonText { get; }

        public string AutoConnectText { get; }

        public string BoundedDeviceListEmptyText { get; }

        public bool BoundedDeviceListIsEmpty => BoundedDeviceList.Count == 0;

        #endregion

        #region Commands

        public RelayCommand OpenSettingsCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Removing the handlers drops the service's references to this view model, which would
        /// otherwise keep it reachable and reacting to service events after the page is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                bluetoothService.PropertyChanged -= BluetoothService_PropertyChanged;

                if (bluetoothService.BoundedDeviceList != null)
                {
                    bluetoothService.BoundedDeviceList.CollectionChanged -= BluetoothService_BoundedDeviceList_CollectionChanged;
                }
            }

            base.Dispose(disposing);
        }

        private void BluetoothService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only BluetoothState changes matter here; other service properties are ignored.
            if (e.PropertyName == nameof(IBluetoothService.BluetoothState))
            {
                UpdateBluetoothStateText();
            }
        }

        private void UpdateBluetoothStateText()
        {
            // reset text
            var text = string.Empty;

            // A state not listed here leaves the key as the empty string, and that empty key is
            // passed on to Localize unchanged.
            switch (bluetoothService.BluetoothState)
            {
                case ServiceBluetoothState.NotAvailable:
                    text = nameof(Resources.Localization.BluetoothScanner_BluetoothState_NotAvailable);
                    break;
                case ServiceBluetoothState.Disabled:
                    text = nameof(Resources.Localization.BluetoothScanner_BluetoothState_Disabled);
                    break;
                case ServiceBluetoothState.Enabled:
                    text = nameof(Resources.Localization.BluetoothScanner_BluetoothState_Enabled);
                    break;
            }

            BluetoothStateText = LocalizationProvider.Localize(text);
        }

        private void BluetoothService_BoundedDeviceList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The rebuild is sent to the main thread, so the bound collection is only changed
            // there, whatever thread raised the service event.
            DispatchToMainThread(UpdateBoundedDeviceList);
        }

        private void UpdateBoundedDeviceList()
        {
            // The list is rebuilt from scratch on every change instead of applying the event's
            // delta, so it always matches the service list in full.
            BoundedDeviceList.Clear();

            // With no service list, the local list stays empty and BoundedDeviceListIsEmpty is
            // true.
            if (bluetoothService.BoundedDeviceList == null)
            {
                return;
            }

            // Items are ordered by device name, so a service list of Zeta then Alpha shows Alpha
            // first, then Zeta.
            foreach (var device in bluetoothService.BoundedDeviceList.OrderBy(x => x.DeviceDescription.Name))
            {
                var viewModel = CreateViewModel<BluetoothBoundedDeviceViewModel>(device);

                BoundedDeviceList.Add(viewModel);
            }
        }

        private void AskToConnect(BluetoothBoundedDevice device)
        {
            // The device name is formatted into the message, and the negative button has a null
            // action, so cancelling changes nothing.
            AlertService.DisplayAlert(
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToConnect_Alert_Title)),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToConnect_Alert_Message), device.DeviceDescription.Name),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToConnect_Alert_Positive_Button)),
                () => bluetoothService.ConnectToDevice(device),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToConnect_Alert_Negative_Button)),
                null);
        }

        /// <summary>
        /// This mirrors AskToConnect, but the positive action calls DisconnectFromDevice.
        /// </summary>
        private void AskToDisconnect(BluetoothBoundedDevice device)
        {
            AlertService.DisplayAlert(
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToDisconnect_Alert_Title)),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToDisconnect_Alert_Message), device.DeviceDescription.Name),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToDisconnect_Alert_Positive_Button)),
                () => bluetoothService.DisconnectFromDevice(device),
                LocalizationProvider.Localize(nameof(Resources.Localization.BluetoothScanner_AskToDisconnect_Alert_Negative_Button)),
                null);
        }

        #endregion
    }
}
