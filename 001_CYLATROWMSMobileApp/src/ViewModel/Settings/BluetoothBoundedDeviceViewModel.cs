/*
 * Turns a bounded Bluetooth device's connection state into a localized text and keeps that text
 * current. The constructor subscribes to the device's change events, and each change to
 * ConnectionState maps the enum to a resource key again. Dispose detaches the handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class BluetoothBoundedDeviceViewModel : BaseViewModel
    {
        private string connectionState;

        public BluetoothBoundedDeviceViewModel(IBaseViewModelParams parameters, BluetoothBoundedDevice device) : base(parameters)
        {
            // Subscribing before the first UpdateConnectionState means the text is correct from
            // the start and no later state change is missed.
            Device = device ?? throw new ArgumentNullException(nameof(device));
            Device.PropertyChanged += Device_PropertyChanged;

            UpdateConnectionState();
        }

        public BluetoothBoundedDevice Device { get; }

        public string ConnectionState
        {
            get => connectionState;
            set => Set(ref connectionState, value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching releases this view model from the device's event, which would
                // otherwise keep it referenced for as long as the device lives.
                Device.PropertyChanged -= Device_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        private void Device_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ConnectionState changes matter here, so changes to any other device property
            // cause no lookup.
            if (e.PropertyName == nameof(Device.ConnectionState))
            {
                UpdateConnectionState();
            }
        }

        private void UpdateConnectionState()
        {
            string key = string.Empty;

            // Each of the four states has its own resource key, and the text is looked up once,
            // after the switch.
            switch (Device.ConnectionState)
            {
                case BluetoothBoundedDevice.DeviceConnectionState.Bounded:
                    key = "BluetoothDevice_ConnectionState_Bounded";
                    break;

                case BluetoothBoundedDevice.DeviceConnectionState.Connecting:
                    key = "BluetoothDevice_ConnectionState_Connecting";
                    break;

                case BluetoothBoundedDevice.DeviceConnectionState.Disconnecting:
                    key = "BluetoothDevice_ConnectionState_Disconnecting";
                    break;

                case BluetoothBoundedDevice.DeviceConnectionState.Connected:
                    key = "BluetoothDevice_ConnectionState_Connected";
                    break;
            }

            ConnectionState = LocalizationProvider.Localize(key);
        }
    }
}
