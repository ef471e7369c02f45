/*
 * Reports version, platform and device details to the shared BaseApplicationInfo contract, read
 * from the Android package manager and the static Build properties. The two version methods read
 * the package info for this app's own package. If that lookup fails, they log the error and return
 * an empty string instead of throwing. The device methods join raw Build fields with spaces and do
 * no checking for empty values.
 */
using Android.Content;
using Android.OS;
using System;
using Android.Content.PM;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class ApplicationInfo : BaseApplicationInfo
    {
        private readonly Context context;
        private readonly ILogger logger;

        public ApplicationInfo(Context context, ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// Example: VersionName "2.1" with VersionCode 42 gives "2.1 (42)".
        /// </summary>
        public override string GetDisplayVersion()
        {
            string version = string.Empty;

            try
            {
                var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                version = $"{packageInfo.VersionName} ({packageInfo.VersionCode})";
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, so callers get string.Empty and must
                // handle an empty version.
                logger.Log(exception, "{0}", nameof(GetDisplayVersion));
            }

            return version;
        }

        /// <summary>
        /// Same package lookup as GetDisplayVersion, but joined with a dot: "2.1" and 42 give
        /// "2.1.42".
        /// </summary>
        public override string GetTechnicalVersion()
        {
            string version = string.Empty;

            try
            {
                var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                version = $"{packageInfo.VersionName}.{packageInfo.VersionCode}";
            }
            catch (Exception exception)
            {
                logger.Log(exception, "{0}", nameof(GetTechnicalVersion));
            }

            return version;
        }

        public override string GetPlatform()
        {
            return "Android";
        }

        public override string GetOsVersion()
        {
            // Returns the user-visible release string, not the numeric SDK level.
            return Build.VERSION.Release;
        }

        public override string GetDeviceInfo()
        {
            string brand = Build.Brand;
            string model = Build.Model;
            string device = Build.Device;
            string display = Build.Display;
            string manufacturer = Build.Manufacturer;
            string product = Build.Product;

            // Six fields joined by single spaces, so an empty field leaves a double space.
            return $"{brand} {model} {device} {display} {manufacturer} {product}";
        }

        public override string GetDeviceName()
        {
            string model = Build.Model;
            string manufacturer = Build.Manufacturer;

            // Manufacturer first, then model, so the result reads as a short device label.
            return $"{manufacturer} {model}";
        }
    }
}
