/*
 * Translates Bluetooth system broadcasts into three .NET events: adapter state changes, and bond
 * changes split into bonded and unbonded. AndroidBluetoothService subscribes to these events and
 * registers this receiver for both actions.
 */
using System;
using Android.Bluetooth;
using Android.Content;
using Android.OS;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class BluetoothStateReceiver : BroadcastReceiver
    {
        public event Action OnActionStateChanged;
        public event Action<BluetoothDevice> OnDeviceBounded;
        public event Action<BluetoothDevice> OnDeviceUnbounded;
        
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == BluetoothAdapter.ActionStateChanged)
            {
                OnActionStateChanged?.Invoke();
            }
            else if (intent.Action == BluetoothDevice.ActionBondStateChanged)
            {
                int bondState = intent.Extras.GetInt(BluetoothDevice.ExtraBondState);
                // Bonding is an in-between state. Only final Bonded or None results are reported.
                if (bondState == (int) Bond.Bonding)
                {
                    return;
                }

                // The device is read from the extras only after the in-between state has been
                // filtered out.
                var device = (BluetoothDevice) intent.Extras.GetParcelable(BluetoothDevice.ExtraDevice);

                if (bondState == (int) Bond.Bonded)
                {
                    OnDeviceBounded?.Invoke(device);
                }
                else if (bondState == (int) Bond.None)
                {
                    OnDeviceUnbounded?.Invoke(device);
                }
            }
        }
    }
}
