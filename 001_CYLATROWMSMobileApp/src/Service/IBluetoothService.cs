/*
 * Controls Bluetooth through Start, Sleep and Resume, connecting and disconnecting a
 * BluetoothBoundedDevice, and an observable list of bonded devices with its list state and the
 * service state. OnInputReceived carries incoming strings, and OnDeviceConnectionStateChanged
 * carries a device with its new state. Being an INotifyPropertyChanged, it can also report
 * property changes, and two getters return the explanation and empty-list texts.
 */
using CYLATRO.WMS.MobileApp.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface IBluetoothService : INotifyPropertyChanged
    {
        event Action<string> OnInputReceived;
        event Action<BluetoothBoundedDevice, BluetoothBoundedDevice.DeviceConnectionState> OnDeviceConnectionStateChanged;

        BluetoothService.ServiceBluetoothState BluetoothState { get; }
        BluetoothService.ServiceBoundedDeviceListState BoundedDeviceListState { get; }
        ObservableCollection<BluetoothBoundedDevice> BoundedDeviceList { get; }

        void Start();
        void Sleep();
        void Resume();

        void OpenSettings();

        void ConnectToDevice(BluetoothBoundedDevice device);
        void DisconnectFromDevice(BluetoothBoundedDevice device);
        bool IsThereAConnectedDevice();

        string GetExplanationText();
        string GetBoundedDeviceListEmptyText();
    }
}
