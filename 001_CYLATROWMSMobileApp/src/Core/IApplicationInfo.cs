/*
 * Exposes app and device details as strings, a settable window size and screen density, and an
 * event that hands listeners a window Size.
 */
using System.Drawing;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IApplicationInfo
    {
        event System.Action<Size> WindowSizeChanged;
        Size WindowSize { get; set; }
        float ScreenDensity { get; set; }
        string GetDisplayVersion();
        string GetTechnicalVersion();
        string GetCoreLibraryVersion();
        string GetPlatform();
        string GetOsVersion();
        string GetDeviceInfo();
        string GetDeviceName();
        string GetMacAddress();
    }
}
