/*
 * Holds integer message codes and two string keys for Bluetooth messaging; the codes run 1 to 7,
 * with Setting at 255 and Exit at 0.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public static class BluetoothConstants
    {
        public const int MessageStateChange = 1;
        public const int MessageRead = 2;
        public const int MessageWrite = 3;
        public const int MessageDeviceName = 4;
        public const int MessageToast = 5;
        public const int MessageDisplay = 6;
        public const int MessageSend = 7;
        public const int MessageSetting = 255;
        public const int MessageExit = 0;

        public const string DeviceName = "device_name";
        public const string Toast = "toast";
    }
}
