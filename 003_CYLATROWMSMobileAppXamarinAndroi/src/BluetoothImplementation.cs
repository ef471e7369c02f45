/*
 * Connects to paired Bluetooth serial devices and turns their character stream into input events.
 * AndroidBluetoothService loads the bonded devices that advertise the serial UUID and keeps that
 * list current from adapter and bond-state broadcasts. It wraps each device as an
 * AndroidBluetoothBoundedDevice and passes itself as the event handler. On each device, Connect
 * runs ConnectTask and then WaitForInputTask on the thread pool under one CancellationTokenSource.
 * Disconnect cancels that source and closes the socket. Connection state goes into the base-class
 * properties. Errors and each terminated line of input go to the event handler.
 */
using Android.Bluetooth;
using Android.OS;
using Java.Util;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Wraps one bonded Android device and owns its RFCOMM socket, which only exists between a
    /// successful ConnectTask and the next DisconnectTask.
    /// </summary>
    public class AndroidBluetoothBoundedDevice : BluetoothBoundedDevice
    {
        #region MEMBERS ////////////////////////////////////////////////////////

        private readonly BluetoothDevice androidDevice;
        /// <summary>
        /// Written by ConnectTask, read by WaitForInputTask, and closed and nulled by
        /// DisconnectTask, all on thread-pool threads.
        /// </summary>
        private BluetoothSocket bluetoothSocket;

        #endregion

        #region CONSTRUCTION ///////////////////////////////////////////////////

        public AndroidBluetoothBoundedDevice(BluetoothDeviceDescription deviceDescription, ILogger logger, IBluetoothBoundedDeviceEventHandler eventHandler, BluetoothDevice androidDevice)
            : base(deviceDescription, logger, eventHandler)
        {
            this.androidDevice = androidDevice ?? throw new ArgumentNullException(nameof(androidDevice));
        }

        #endregion

        #region PROPERTIES & INDEXERS //////////////////////////////////////////
        #endregion

        #region METHODS ////////////////////////////////////////////////////////

        /// <summary>
        /// Each call replaces CancellationToken, so a later Disconnect cancels only the newest
        /// connection attempt. The continuation runs after ConnectTask whether or not it succeeded;
        /// WaitForInputTask then returns at once unless a connected socket exists. If the token is
        /// cancelled before the continuation starts, the continuation does not run.
        /// </summary>
        public override void Connect()
        {
            CancellationToken = new CancellationTokenSource();
            Task.Run(ConnectTask, CancellationToken.Token)
                .ContinueWith(t => WaitForInputTask(), CancellationToken.Token);
        }

        /// <summary>
        /// Uses the token from the last Connect. Because DisconnectTask cancels that same token, a
        /// second Disconnect without a new Connect is never started by Task.Run.
        /// </summary>
        public override void Disconnect()
        {
            Task.Run(DisconnectTask, CancellationToken.Token);
        }

        /// <summary>
        /// The token is checked twice: once before any socket work, and again just before the
        /// blocking connect, because a Disconnect may arrive while the socket is being created.
        /// </summary>
        private async Task ConnectTask()
        {
            try
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // BEWARE: Breakpoints in this block can lead and to infinite loops if exceptions lead to reconnection attempt
                ConnectionState = DeviceConnectionState.Connecting;
                // This is the same UUID string that DeviceSupportsSpp looks for when filtering
                // bonded devices.
                var uuid = UUID.FromString("00001101-0000-1000-8000-00805f9b34fb");

                // Uses the insecure RFCOMM socket on GingerbreadMr1 and later, and the secure
                // variant only on older API levels.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.GingerbreadMr1)
                {
                    bluetoothSocket = androidDevice.CreateInsecureRfcommSocketToServiceRecord(uuid);
                }
                else
                {
                    bluetoothSocket = androidDevice.CreateRfcommSocketToServiceRecord(uuid);
                }

                // BEWARE: Cancelling a socket that waits for connecting might crash the app
                if (CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                await bluetoothSocket.ConnectAsync();

                // Reached only when ConnectAsync returns without throwing. WaitForInputTask
                // depends on the socket reporting IsConnected, not on this state.
                ConnectionState = DeviceConnectionState.Connected;
            }
            catch (TaskCanceledException exception)
            {
                // Cancellation is only logged. The handler is not called and the state is left for
                // DisconnectTask to set.
                Logger.Log(exception, "{0}.{1} Cancelled", nameof(AndroidBluetoothBoundedDevice), nameof(ConnectTask));
            }
            catch (Exception exception)
            {
                // The state is reset before the handler is told, so whatever
                // HandleConnectException does sees the device as Disconnected.
                ConnectionState = DeviceConnectionState.Disconnected;

                Logger.Log(exception, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(ConnectTask));
                EventHandler.HandleConnectException(exception, this);
            }
        }

        /// <summary>
        /// Order matters: the token is cancelled first so the read loop and any pending
        /// continuation stop, then the socket is closed, disposed and cleared. The finally block
        /// leaves the state Disconnected even when closing throws.
        /// </summary>
        private async Task DisconnectTask()
        {
            // BEWARE: This is, so that we do not lock up the UI thread
            await Task.Run(() =>
            {
                try
                {
                    ConnectionState = DeviceConnectionState.Disconnecting;

                    CancellationToken?.Cancel();
                    bluetoothSocket?.Close();
                    bluetoothSocket?.Dispose();
                    // Clearing the field makes the guard in WaitForInputTask and any later
                    // Disconnect see no socket.
                    bluetoothSocket = null;
                }
                catch (TaskCanceledException exception)
                {
                    Logger.Log(exception, "{0}.{1} Cancelled", nameof(AndroidBluetoothBoundedDevice), nameof(DisconnectTask));
                }
                catch (Exception exception)
                {
                    Logger.Log(exception, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(DisconnectTask));
                    EventHandler.HandleDisconnectException(exception);
                }
                finally
                {
                    ConnectionState = DeviceConnectionState.Disconnected;
                }
            });
        }

        /// <summary>
        /// Reads the socket until the token is cancelled or a read throws. It splits the characters
        /// on tab, LF or CR, and raises each non-empty piece through EventHandler.HandleInput.
        /// </summary>
        private async Task WaitForInputTask()
        {
            // Covers a ConnectTask that failed, was cancelled, or was overtaken by a Disconnect.
            if (bluetoothSocket == null || !bluetoothSocket.IsConnected)
            {
                return;
            }

            try
            {
                var input = new Java.IO.InputStreamReader(bluetoothSocket.InputStream);
                var buffer = new Java.IO.BufferedReader(input);
                // Kept across reads, so a barcode split over two chunks is joined before it is
                // raised.
                var inputBuffer = new StringBuilder();

                while (!CancellationToken.IsCancellationRequested)
                {
                    // When nothing is ready, the loop re-checks the token and polls again without
                    // reading.
                    if (!buffer.Ready())
                    {
                        continue;
                    }

                    // A new array each pass starts as all '\0'. Positions the read did not fill
                    // keep that value and are dropped by the c != 0 check.
                    char[] chr = new char[100];
                    await buffer.ReadAsync(chr);

                    if (chr.Length == 0)
                    {
                        continue;
                    }

                    // Each 100-char chunk may hold several barcodes: every terminator raises the
                    // buffered text, and characters after it in the chunk are kept.
                    foreach (char c in chr)
                    {
                        if (c != '\t' && c != '\n' && c != '\r')
                        {
                            if (c != 0)
                            {
                                inputBuffer.Append(c);
                            }

                            continue;
                        }

                        // A terminator with nothing buffered, for example the LF of a CRLF pair,
                        // is skipped without raising input.
                        if (inputBuffer.Length <= 0)
                        {
                            continue;
                        }

                        string data = inputBuffer.ToString();
                        inputBuffer.Clear();

                        // Example: a chunk "AB12\r\n" followed by 94 '\0' characters raises "AB12"
                        // once. The \r raises the text, the \n finds the buffer empty, and the
                        // NULs are skipped.
                        EventHandler.HandleInput(data);

                        continue;
                    }
                }
            }
            catch (TaskCanceledException exception)
            {
                // Cancellation ends the loop quietly. The handler hears nothing.
                Logger.Log(exception, "{0}.{1} Cancelled", nameof(AndroidBluetoothBoundedDevice), nameof(WaitForInputTask));
            }
            catch (Exception exception)
            {
                Logger.Log(exception, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(WaitForInputTask));
                // Any other read failure ends the loop for good; input resumes only after a new
                // Connect.
                EventHandler.HandleReadDataException(exception);
            }
        }

        #endregion
    }

    /// <summary>
    /// Keeps the base BluetoothService's availability state and bonded-device list in step with the
    /// Android adapter and its broadcasts.
    /// </summary>
    public class AndroidBluetoothService : BluetoothService
    {
        #region MEMBERS ////////////////////////////////////////////////////////

        private readonly global::Android.Content.Context context;
        private readonly BluetoothAdapter bluetoothAdapter;
        private readonly BluetoothStateReceiver broadcastReceiver;

        #endregion

        #region CONSTRUCTION ///////////////////////////////////////////////////

        public AndroidBluetoothService(
            global::Android.Content.Context context,
            ITextBroadcastService textBroadcastService,
            ILocalizationProvider localizationProvider,
            ISettingsData settingsData,
            ILogger logger,
            BluetoothStateReceiver bluetoothStateReceiver)
            : base(textBroadcastService, localizationProvider, settingsData, logger)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));

            // DefaultAdapter is null on hardware without Bluetooth. UpdateAvailability maps that
            // to NotAvailable, and UpdateBoundedDevices then never touches the adapter.
            bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

            broadcastReceiver = bluetoothStateReceiver ?? throw new ArgumentNullException(nameof(bluetoothStateReceiver));
            // Handlers are attached here, but the receiver is only registered with Android in
            // Start, so no events arrive before Start.
            broadcastReceiver.OnActionStateChanged += BroadcastReceiver_OnActionStateChanged;
            broadcastReceiver.OnDeviceBounded += BroadcastReceiver_OnDeviceBounded;
            broadcastReceiver.OnDeviceUnbounded += BroadcastReceiver_OnDeviceUnbounded;
        }

        #endregion

        #region PROPERTIES & INDEXERS //////////////////////////////////////////
        #endregion

        #region METHODS ////////////////////////////////////////////////////////

        /// <summary>
        /// Availability must be set first because UpdateBoundedDevices reads BluetoothState.
        /// Observation starts last, after the initial list is built.
        /// </summary>
        public override void Start()
        {
            UpdateAvailability();
            UpdateBoundedDevices();
            StartObservation();
        }

        public override void Sleep()
        {
        }

        public override void Resume()
        {
        }

        public override void OpenSettings()
        {
            // Settings are opened from the current main activity. When there is none, or it is
            // finishing or destroyed, the call does nothing.
            var activity = MainApplication.Instance.CurrentMainActivity;

            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            var intent = new global::Android.Content.Intent(global::Android.Provider.Settings.ActionBluetoothSettings);

            activity.StartActivity(intent);
        }

        #endregion

        #region HELPER METHODS /////////////////////////////////////////////////

        /// <summary>
        /// One receiver is registered under two filters. BluetoothStateReceiver tells the actions
        /// apart and raises the matching event.
        /// </summary>
        private void StartObservation()
        {
            context.RegisterReceiver(broadcastReceiver, new global::Android.Content.IntentFilter(BluetoothAdapter.ActionStateChanged));
            context.RegisterReceiver(broadcastReceiver, new global::Android.Content.IntentFilter(BluetoothDevice.ActionBondStateChanged));
        }

        /// <summary>
        /// Turning the adapter off clears the list to Blank. Turning it on reloads all bonded
        /// devices.
        /// </summary>
        private void BroadcastReceiver_OnActionStateChanged()
        {
            UpdateAvailability();
            UpdateBoundedDevices();
        }

        private void BroadcastReceiver_OnDeviceBounded(BluetoothDevice device)
        {
            // Each new bond creates a fresh wrapper with the same description rules as the full
            // reload.
            var boundedDevice = BoundedDeviceFromBluetoothDevice(device);

            BoundedDeviceAdded(boundedDevice);
        }

        private void BroadcastReceiver_OnDeviceUnbounded(BluetoothDevice device)
        {
            // Matches on Address because BoundedDeviceFromBluetoothDevice uses the address as the
            // description's Identifier. An address not in the list is ignored.
            var boundedDevice = BoundedDeviceList.FirstOrDefault(d => d.DeviceDescription.Identifier == device.Address);
            if (boundedDevice != null)
            {
                BoundedDeviceRemoved(boundedDevice);
            }
        }

        /// <summary>
        /// Maps three cases: no adapter gives NotAvailable, an adapter that is on gives Enabled,
        /// and any other adapter gives Disabled.
        /// </summary>
        private void UpdateAvailability()
        {
            if (bluetoothAdapter == null)
            {
                BluetoothState = ServiceBluetoothState.NotAvailable;
            }
            else if (bluetoothAdapter.IsEnabled)
            {
                BluetoothState = ServiceBluetoothState.Enabled;
            }
            else
            {
                BluetoothState = ServiceBluetoothState.Disabled;
            }
        }

        private void UpdateBoundedDevices()
        {
            // Unless Bluetooth is Enabled, the list is emptied and marked Blank without querying
            // the adapter.
            if (BluetoothState != ServiceBluetoothState.Enabled)
            {
                BoundedDeviceList.Clear();
                BoundedDeviceListState = ServiceBoundedDeviceListState.Blank;
                return;
            }

            try
            {
                BoundedDeviceListState = ServiceBoundedDeviceListState.Loading;
                // The list is rebuilt from scratch on each call, so repeated state changes never
                // duplicate devices.
                BoundedDeviceList.Clear();

                foreach (BluetoothDevice device in bluetoothAdapter.BondedDevices)
                {
                    // Bluetooth can be a number of things, making sure here to accept only devices supporting the serial port profile
                    // Other sorts of devices are for example beacons that might be in the vincinity

                    if (!DeviceSupportsSpp(device))
                    {
                        continue;
                    }

                    var boundedDevice = BoundedDeviceFromBluetoothDevice(device);
                    BoundedDeviceList.Add(boundedDevice);
                }

                BoundedDeviceListState = ServiceBoundedDeviceListState.Loaded;
            }
            catch (Exception exception)
            {
                // Devices added before the failure stay in the list while its state reports Error.
                BoundedDeviceListState = ServiceBoundedDeviceListState.Error;

                Logger.Log(exception, "{0}.{1}", nameof(AndroidBluetoothService), nameof(UpdateBoundedDevices));
                HandleExceptionLoadingBoundedDeviceListThrewException(exception);
            }
        }

        private AndroidBluetoothBoundedDevice BoundedDeviceFromBluetoothDevice(BluetoothDevice androidDevice)
        {
            // Blank or whitespace names become "Unnamed Device". The address still identifies the
            // device.
            string description = string.IsNullOrWhiteSpace(androidDevice.Name) ? "Unnamed Device" : androidDevice.Name;

            // Passing this service as the event handler routes connection errors, read errors and
            // input from every device back through the service.
            return new AndroidBluetoothBoundedDevice(
                new BluetoothDeviceDescription(androidDevice.Address, description),
                Logger,
                this,
                androidDevice);
        }

        private bool DeviceSupportsSpp(BluetoothDevice androidDevice)
        {
            try
            {
                // Compares the string form of each advertised UUID with the serial UUID string.
                foreach (var uuid in androidDevice.GetUuids())
                {
                    if (uuid.Uuid.ToString() == "00001101-0000-1000-8000-00805f9b34fb")
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                Logger.Log(exception, "{0}.{1}", nameof(AndroidBluetoothService), nameof(DeviceSupportsSpp));
                // Any exception while reading the UUIDs is logged, and the device is treated as
                // unsupported and left out of the list.
                return false;
            }
        }

        #endregion
    }
}
