// Stand-in for Mono.Android's Android.Bluetooth: an adapter whose bonded devices the host sets up, and RFCOMM
// sockets whose input stream carries what the remote device (a Bluetooth barcode scanner) sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;

namespace Android.Bluetooth
{
    public enum Bond
    {
        None = 10,
        Bonding = 11,
        Bonded = 12
    }

    /// <summary>
    /// The device's adapter: present and enabled, with no bonded devices, until the host changes
    /// that (DefaultAdapter = null is a device without Bluetooth).
    /// </summary>
    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";

        public static BluetoothAdapter DefaultAdapter { get; set; } = new BluetoothAdapter();

        public bool IsEnabled { get; } = true;

        public ICollection<BluetoothDevice> BondedDevices { get; } = new List<BluetoothDevice>();
    }

    public class BluetoothDevice : Java.Lang.Object, IParcelable
    {
        public const string ActionBondStateChanged = "android.bluetooth.device.action.BOND_STATE_CHANGED";
        public const string ExtraBondState = "android.bluetooth.device.extra.BOND_STATE";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        private readonly ParcelUuid[] uuids;
        private readonly List<BluetoothSocket> sockets = new List<BluetoothSocket>();

        public BluetoothDevice(string address, string name, params ParcelUuid[] uuids)
        {
            this.Address = address;
            this.Name = name;
            this.uuids = uuids;
        }

        public string Address { get; }

        public string Name { get; }

        /// <summary>
        /// True while a socket to the device is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (this.sockets)
                {
                    return this.sockets.Any(s => s.IsConnected);
                }
            }
        }

        /// <summary>
        /// True while a connected socket holds sent bytes not read yet.
        /// </summary>
        public bool HasUnreadInput
        {
            get
            {
                lock (this.sockets)
                {
                    return this.sockets.Any(s => s.IsConnected && s.Input.Available > 0);
                }
            }
        }

        public ParcelUuid[] GetUuids()
        {
            return this.uuids;
        }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            var socket = new BluetoothSocket(this);
            lock (this.sockets)
            {
                this.sockets.Add(socket);
            }

            return socket;
        }

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            return this.CreateRfcommSocketToServiceRecord(uuid);
        }

        /// <summary>
        /// The remote device sends text (UTF-8) to every connected socket.
        /// </summary>
        public void Send(string text)
        {
            lock (this.sockets)
            {
                foreach (var socket in this.sockets.Where(s => s.IsConnected))
                {
                    socket.Input.Write(text);
                }
            }
        }
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        private static readonly List<BluetoothSocket> Created = new List<BluetoothSocket>();

        private readonly BluetoothDevice device;

        internal BluetoothSocket(BluetoothDevice device)
        {
            this.device = device;
            lock (Created)
            {
                Created.Add(this);
            }
        }

        public bool IsConnected { get; private set; }

        public Stream InputStream => this.Input;

        internal Java.IO.PipeStream Input { get; } = new Java.IO.PipeStream();

        /// <summary>
        /// Connects while the adapter is on and the device bonded; otherwise fails as Android does.
        /// </summary>
        public Task ConnectAsync()
        {
            var adapter = BluetoothAdapter.DefaultAdapter;
            if (adapter == null || !adapter.IsEnabled || !adapter.BondedDevices.Contains(this.device))
            {
                return Task.FromException(new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1"));
            }

            this.IsConnected = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The app's process ended: its sockets close with it.
        /// </summary>
        internal static void CloseAll()
        {
            List<BluetoothSocket> sockets;
            lock (Created)
            {
                sockets = Created.ToList();
                Created.Clear();
            }

            foreach (var socket in sockets)
            {
                socket.Close();
            }
        }

        public void Close()
        {
            this.IsConnected = false;
            this.Input.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            this.Close();
        }
    }
}
