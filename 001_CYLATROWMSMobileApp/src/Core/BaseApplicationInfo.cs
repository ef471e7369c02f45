/*
 * Supplies application and device details shared by platform implementations. These are the window
 * size with a change event, screen density, a fixed core library version string, the host name as
 * device name, and a formatted hardware address. Display version, technical version, platform, OS
 * version and device info come from subclasses.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace CYLATRO.WMS.MobileApp.Core
{
    public abstract class BaseApplicationInfo : IApplicationInfo
    {
        private const string CoreLibraryVersion = "1.4.35.0_3777_0829-1631_dbf2b4f96f5ddd053ea0b5bc1df70a785fb4717e";
        
        /// <summary>
        /// Starting at -1 by -1 guarantees that the first real size differs, so the first
        /// assignment raises WindowSizeChanged.
        /// </summary>
        private Size windowSize = new Size(-1, -1);
        
        protected BaseApplicationInfo()
        {
            // Density stays 1 until a platform sets it.
            ScreenDensity = 1;
        }
        
        public event Action<Size> WindowSizeChanged;

        public Size WindowSize
        {
            get => windowSize;
            set
            {
                // Assigning an equal size raises no event.
                if (!windowSize.Equals(value))
                {
                    windowSize = value;
                    WindowSizeChanged?.Invoke(value);
                }
            }
        }

        public float ScreenDensity { get; set; }

        public string GetCoreLibraryVersion()
        {
            return CoreLibraryVersion;
        }
        
        public abstract string GetDisplayVersion();

        public abstract string GetTechnicalVersion();

        public abstract string GetPlatform();

        public abstract string GetOsVersion();

        public abstract string GetDeviceInfo();

        public virtual string GetDeviceName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// Prefers an active Wi-Fi interface, then an active Ethernet one, then any active
        /// interface with a non-empty physical address. Bytes are written as two lowercase hex
        /// digits joined by colons, so 0x0A, 0x1B, 0xC2 gives "0a:1b:c2". No match or any exception
        /// yields an empty string.
        /// </summary>
        public virtual string GetMacAddress()
        {
            try
            {
                var interfaces = NetworkInterface.GetAllNetworkInterfaces();

                var targetInterface = interfaces
                    .FirstOrDefault(a =>
                        a.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 &&
                        a.OperationalStatus == OperationalStatus.Up) ??
                                      interfaces
                                          .FirstOrDefault(a =>
                                              a.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                                              a.OperationalStatus == OperationalStatus.Up) ?? interfaces
                                          .FirstOrDefault(a =>
                                              a.GetPhysicalAddress().GetAddressBytes().Length != 0
                                              && a.OperationalStatus == OperationalStatus.Up);
                
                if (targetInterface != null)
                {
                    var bytes = targetInterface.GetPhysicalAddress().GetAddressBytes();
                    return string.Join(":", bytes.Select(m => $"{m:x2}"));
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return string.Empty;
        }
    }
}
