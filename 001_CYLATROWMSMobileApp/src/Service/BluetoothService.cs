/*
 * Shared base for platform Bluetooth scanner services: it holds the list of bounded devices,
 * relays device connection changes and scanned input to subscribers, and reports outcomes as
 * localized broadcast text. Derived classes fill the list through BoundedDeviceAdded and
 * BoundedDeviceRemoved and set BoundedDeviceListState. Reaching Loaded, adding a device, or
 * switching the auto-connect setting on each runs AutoConnect, which prefers the device last
 * stored in settings. Devices report back through the event-handler methods, and a Connected
 * report stores that device as the latest one for later auto-connect attempts. The settings
 * subscription made in the constructor is removed only by Dispose(true).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service
{
    /// <summary>
    /// Derived classes supply the platform work through Start, Sleep, Resume and OpenSettings, and
    /// they own the list's contents and its load state.
    /// </summary>
    public abstract class BluetoothService : ObservableObject, IBluetoothService, IBluetoothBoundedDeviceEventHandler
    {
        public enum ServiceBluetoothState
        {
            NotAvailable,
            Disabled,
            Enabled
        }

        public enum ServiceBoundedDeviceListState
        {
            Blank,
            Loading,
            Loaded,
            Error
        }

        private readonly ISettingsData settingsData;
        private readonly ITextBroadcastService textBroadcastService;

        private ServiceBluetoothState bluetoothState;
        private ServiceBoundedDeviceListState boundedDeviceListState;

        public event Action<string> OnInputReceived;
        public event Action<BluetoothBoundedDevice, BluetoothBoundedDevice.DeviceConnectionState> OnDeviceConnectionStateChanged;

        public ServiceBluetoothState BluetoothState
        {
            get => bluetoothState;
            protected set
            {
                Set(ref bluetoothState, value);
                // Logging runs on every assignment, even when Set receives the value the field
                // already holds.
                Logger.Log("{0}.{1}: {2}", nameof(BluetoothService), nameof(BluetoothState), value);
            }
        }

        public ServiceBoundedDeviceListState BoundedDeviceListState
        {
            get => boundedDeviceListState;
            protected set
            {
                Set(ref boundedDeviceListState, value);
                Logger.Log("{0}.{1}: {2}", nameof(BluetoothService), nameof(BoundedDeviceListState), value);
                // Runs on every assignment, so setting Loaded again triggers a new auto-connect
                // attempt.
                BoundedDeviceListStateChanged();
            }
        }

        public ObservableCollection<BluetoothBoundedDevice> BoundedDeviceList { get; }

        /// <summary>
        /// Derived classes assign this source; Dispose(true) disposes whatever instance is current.
        /// </summary>
        protected CancellationTokenSource CancellationToken { get; set; }

        protected ILogger Logger { get; }

        protected ILocalizationProvider LocalizationProvider { get; }

        protected BluetoothService(
            ITextBroadcastService textBroadcastService,
            ILocalizationProvider localizationProvider,
            ISettingsData settingsData,
            ILogger logger)
        {
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            this.textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));

            BoundedDeviceList = new ObservableCollection<BluetoothBoundedDevice>();

            this.settingsData.PropertyChanged += SettingsData_PropertyChanged;
        }

        /// <summary>
        /// Standard dispose pattern; the finalizer calls Dispose(false), which releases nothing in
        /// this class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~BluetoothService() => Dispose(false);

        public abstract void Start();

        public abstract void Sleep();

        public abstract void Resume();

        public abstract void OpenSettings();

        #region Bounded Devices

        public void ConnectToDevice(BluetoothBoundedDevice device)
        {
            // Connected and Connecting devices are disconnected first, so at most one device is
            // connecting or connected afterwards; a device that is already connected is
            // disconnected and then connected again.
            DisconnectConnectedDevices();
            device.Connect();
        }

        public void DisconnectFromDevice(BluetoothBoundedDevice device) => device.Disconnect();

        #endregion

        #region IBluetoothBoundedDeviceEventHandler

        /// <summary>
        /// Broadcasts the error, and when auto-connect is on, waits five seconds and then makes a
        /// single retry.
        /// </summary>
        public async void HandleConnectException(Exception exception, BluetoothBoundedDevice device)
        {
            BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Connect");
            if (settingsData.BluetoothAutoConnectionEnabled)
            {
                await Task.Delay(5000).ContinueWith(t =>
                {
                    // The setting is checked again after the delay because it may have been
                    // switched off during the wait; the retry is also skipped if another device
                    // connected in the meantime.
                    if (settingsData.BluetoothAutoConnectionEnabled && !IsThereAConnectedDevice())
                    {
                        // Matches by DeviceDescription rather than by reference, so any list entry
                        // that describes the failed device qualifies, but only while it is in the
                        // Bounded state.
                        var latestBoundedDevice = BoundedDeviceList.FirstOrDefault(d =>
                            d.DeviceDescription.Equals(device.DeviceDescription) &&
                            d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Bounded);

                        if (latestBoundedDevice != null)
                        {
                            ConnectToDevice(latestBoundedDevice);
                        }
                    }
                });
            }
        }

        public void HandleDisconnectException(Exception exception) =>
            BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Disconnect");

        public void HandleReadDataException(Exception exception) =>
            BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_ReadData");

        public void DeviceConnectionStateChanged(BluetoothBoundedDevice device, BluetoothBoundedDevice.DeviceConnectionState state)
        {
            // Only Connected stores the device as the latest one; AutoConnect later looks for it
            // by description.
            if (state == BluetoothBoundedDevice.DeviceConnectionState.Connected)
            {
                settingsData.LatestBluetoothDevice = device.DeviceDescription;
                BroadcastLocalizedText(TextBroadcastType.Success, "Bluetooth_Device_Connected", device.DeviceDescription.Name);
            }

            // Subscribers receive every state change, not only Connected.
            OnDeviceConnectionStateChanged?.Invoke(device, state);
        }

        public void HandleInput(string input)
        {
            Logger.Log("Bluetooth input received: {0}", input);
            OnInputReceived?.Invoke(input);
        }

        #endregion

        /// <summary>
        /// Connecting devices do not count, so callers such as AutoConnect treat a pending
        /// connection as no connection.
        /// </summary>
        public bool IsThereAConnectedDevice() =>
            BoundedDeviceList.Any(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connected);

        public virtual string GetExplanationText() =>
            LocalizationProvider.Localize("BluetoothScanner_Explanation_Text");

        public virtual string GetBoundedDeviceListEmptyText() =>
            LocalizationProvider.Localize("BluetoothScanner_NoDevices_Text");

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released here, because the finalizer path should not
            // touch other managed objects.
            if (disposing)
            {
                settingsData.PropertyChanged -= SettingsData_PropertyChanged;
                CancellationToken?.Dispose();
            }
        }

        protected void HandleExceptionLoadingBoundedDeviceListThrewException(Exception exception)
        {
            BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Loading_Bounded_Devices");
        }

        protected void BoundedDeviceAdded(BluetoothBoundedDevice device)
        {
            // Every addition triggers an auto-connect attempt, even before the list reaches
            // Loaded.
            BoundedDeviceList.Add(device);
            AutoConnect();
        }

        /// <summary>
        /// Removal never triggers auto-connect and does not disconnect the device.
        /// </summary>
        protected void BoundedDeviceRemoved(BluetoothBoundedDevice device) => BoundedDeviceList.Remove(device);

        private void BoundedDeviceListStateChanged()
        {
            if (BoundedDeviceListState == ServiceBoundedDeviceListState.Loaded)
            {
                AutoConnect();
            }
        }

        /// <summary>
        /// For example, with auto-connect on, nothing connected, stored device A, and A and B both
        /// Bounded, the lookup below finds no Disconnected A. The Bounded count is two, so an error
        /// is broadcast and neither device connects.
        /// </summary>
        private void AutoConnect()
        {
            if (!settingsData.BluetoothAutoConnectionEnabled)
            {
                return;
            }

            if (IsThereAConnectedDevice())
            {
                return;
            }

            // Only devices in the Bounded state count for the choice below; the last-used device,
            // once disconnected, is looked up on its own.
            var boundedDeviceCount = BoundedDeviceList.Count(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Bounded);

            BluetoothBoundedDevice device = null;
            if (settingsData.LatestBluetoothDevice != null)
            {
                // The stored device is picked only while its entry is Disconnected; equality uses
                // the description type's Equals.
                device = BoundedDeviceList.FirstOrDefault(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Disconnected && d.DeviceDescription.Equals(settingsData.LatestBluetoothDevice));
            }

            // If nothing matches the stored device, it connects only when exactly one bounded
            // device exists. With two or more it reports an error and connects none, so the user
            // must choose; with none there is nothing to connect.
            if (device == null)
            {
                if (boundedDeviceCount == 1)
                {
                    device = BoundedDeviceList.FirstOrDefault(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Bounded);
                }
                else if (boundedDeviceCount > 1)
                {
                    BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Multiple_Bounded_Devices");
                }
            }

            // Calls Connect directly rather than ConnectToDevice, since the check above has
            // already returned if any device is Connected.
            device?.Connect();
        }

        private void BroadcastLocalizedText(TextBroadcastType type, string key, params object[] args)
        {
            var localizedText = LocalizationProvider.Localize(key);
            // Without arguments the localized text is used unchanged, so braces in it are never
            // parsed as format items; with arguments, a {0} placeholder receives the first one,
            // such as the device name.
            var text = args.Length == 0 ? localizedText : string.Format(localizedText, args);

            textBroadcastService.Broadcast(type, text);
        }

        /// <summary>
        /// Devices in the Connecting state are disconnected as well as Connected ones.
        /// </summary>
        private void DisconnectConnectedDevices()
        {
            foreach (var device in BoundedDeviceList)
            {
                if (device.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connected ||
                    device.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connecting)
                {
                    device.Disconnect();
                }
            }
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other settings changes are ignored.
            if (e.PropertyName == nameof(ISettingsData.BluetoothAutoConnectionEnabled))
            {
                BluetoothAutoConnectionChanged();
            }
        }

        private void BluetoothAutoConnectionChanged()
        {
            if (settingsData.BluetoothAutoConnectionEnabled)
            {
                // Enabling only attempts a connection once the list has Loaded; before that, later
                // additions or the Loaded state trigger the attempt.
                if (BoundedDeviceListState == ServiceBoundedDeviceListState.Loaded)
                {
                    AutoConnect();
                }
            }
            else
            {
                // Disabling disconnects every connected or connecting device, including one the
                // user connected by hand.
                DisconnectConnectedDevices();
            }
        }
    }
}
