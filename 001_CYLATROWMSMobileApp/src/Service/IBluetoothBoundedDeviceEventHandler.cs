/*
 * Callback set for a Bluetooth device connection: three exception handlers for connect, disconnect
 * and read, a connection-state notification and raw string input.
 */
using CYLATRO.WMS.MobileApp.Model;
using System;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface IBluetoothBoundedDeviceEventHandler
    {
        void HandleConnectException(Exception exception, BluetoothBoundedDevice device);
        void HandleDisconnectException(Exception exception);
        void HandleReadDataException(Exception exception);
        void DeviceConnectionStateChanged(BluetoothBoundedDevice device, BluetoothBoundedDevice.DeviceConnectionState state);
        void HandleInput(string input);
    }
}
