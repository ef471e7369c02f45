/*
 * Holds what a platform subclass needs to drive a paired scanner: description, logger, event
 * handler and a cancellation source. The subclass implements Connect and Disconnect and changes
 * ConnectionState, whose setter is the one place that notifies the handler.
 */
using System.Threading;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// A paired scanner. The platform subclass connects and reads; every change of the connection
    /// state is reported to the event handler.
    /// </summary>
    public abstract class BluetoothBoundedDevice : ObservableObject
    {
        public enum DeviceConnectionState
        {
            Bounded,
            Connecting,
            Connected,
            Disconnecting,
            Disconnected
        }

        /// <summary>
        /// A new device starts as Bounded, so nothing is reported until a subclass sets another
        /// state.
        /// </summary>
        private DeviceConnectionState connectionState = DeviceConnectionState.Bounded;

        protected BluetoothBoundedDevice(BluetoothDeviceDescription deviceDescription, ILogger logger, IBluetoothBoundedDeviceEventHandler eventHandler)
        {
            DeviceDescription = deviceDescription;
            Logger = logger;
            EventHandler = eventHandler;
        }

        #region Properties

        public BluetoothDeviceDescription DeviceDescription { get; }

        public DeviceConnectionState ConnectionState
        {
            get => connectionState;
            protected set
            {
                // Set returns false for an equal value, so setting Connected twice calls the
                // handler once. PropertyChanged is raised before the handler gets the new value.
                if (Set(ref connectionState, value, false, nameof(ConnectionState)))
                {
                    EventHandler.DeviceConnectionStateChanged(this, value);
                }
            }
        }

        /// <summary>
        /// Left to the platform subclass to create and cancel; this class never reads it.
        /// </summary>
        protected CancellationTokenSource CancellationToken { get; set; }

        protected ILogger Logger { get; }

        protected IBluetoothBoundedDeviceEventHandler EventHandler { get; }

        #endregion Properties

        #region Methods

        public abstract void Connect();

        public abstract void Disconnect();

        #endregion Methods
    }
}
