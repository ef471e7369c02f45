/*
 * Exposes each localized text as a static string property whose getter looks up the resource of
 * the same name on every read, so the text follows whatever UI culture is current at that moment.
 * Nothing is stored in this class except the shared ResourceManager. The Bluetooth scanner texts
 * cover the connect and disconnect prompts, the adapter state and the settings button. The
 * Settings_Dashboard texts title and describe the dashboard options.
 */
using System.Resources;

namespace CYLATRO.WMS.MobileApp.Resources
{
    /// <summary>
    /// Texts of the app's resource set (Properties/Resources.resx) by name; the view models use
    /// the property names as keys for the localization provider.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Created once, when the class is first used. The base name must match the name of the
        /// embedded resources in this assembly, or the first lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("CYLATRO.WMS.MobileApp.Properties.Resources", typeof(Localization).Assembly);

        /// <summary>
        /// nameof makes each key equal to its property name, so renaming a property also changes
        /// the key. The resx entry must be renamed with it, or the getter returns null.
        /// </summary>
        public static string BluetoothScanner_AskToConnect_Alert_Message => ResourceManager.GetString(nameof(BluetoothScanner_AskToConnect_Alert_Message));
        public static string BluetoothScanner_AskToConnect_Alert_Negative_Button => ResourceManager.GetString(nameof(BluetoothScanner_AskToConnect_Alert_Negative_Button));
        public static string BluetoothScanner_AskToConnect_Alert_Positive_Button => ResourceManager.GetString(nameof(BluetoothScanner_AskToConnect_Alert_Positive_Button));
        public static string BluetoothScanner_AskToConnect_Alert_Title => ResourceManager.GetString(nameof(BluetoothScanner_AskToConnect_Alert_Title));
        public static string BluetoothScanner_AskToDisconnect_Alert_Message => ResourceManager.GetString(nameof(BluetoothScanner_AskToDisconnect_Alert_Message));
        public static string BluetoothScanner_AskToDisconnect_Alert_Negative_Button => ResourceManager.GetString(nameof(BluetoothScanner_AskToDisconnect_Alert_Negative_Button));
        public static string BluetoothScanner_AskToDisconnect_Alert_Positive_Button => ResourceManager.GetString(nameof(BluetoothScanner_AskToDisconnect_Alert_Positive_Button));
        public static string BluetoothScanner_AskToDisconnect_Alert_Title => ResourceManager.GetString(nameof(BluetoothScanner_AskToDisconnect_Alert_Title));
        /// <summary>
        /// GetString without a culture argument uses CultureInfo.CurrentUICulture and falls back to
        /// the neutral resources when that culture lacks the key.
        /// </summary>
        public static string BluetoothScanner_AutoConnect_Text => ResourceManager.GetString(nameof(BluetoothScanner_AutoConnect_Text));
        public static string BluetoothScanner_BluetoothState_Disabled => ResourceManager.GetString(nameof(BluetoothScanner_BluetoothState_Disabled));
        public static string BluetoothScanner_BluetoothState_Enabled => ResourceManager.GetString(nameof(BluetoothScanner_BluetoothState_Enabled));
        public static string BluetoothScanner_BluetoothState_NotAvailable => ResourceManager.GetString(nameof(BluetoothScanner_BluetoothState_NotAvailable));
        public static string BluetoothScanner_Open_Settings_Button_Text => ResourceManager.GetString(nameof(BluetoothScanner_Open_Settings_Button_Text));
        public static string BluetoothScanner_Title => ResourceManager.GetString(nameof(BluetoothScanner_Title));
        /// <summary>
        /// Options with both a _Title and a _Description key are Interval, ListVisible, Steps,
        /// Visible and WidgetType. Auftrag, Inventur, Paket, Pickliste, Pickwagen and Versandboxen
        /// have a title only.
        /// </summary>
        public static string Settings_Dashboard_Auftrag_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Auftrag_Title));
        public static string Settings_Dashboard_Interval_Description => ResourceManager.GetString(nameof(Settings_Dashboard_Interval_Description));
        public static string Settings_Dashboard_Interval_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Interval_Title));
        public static string Settings_Dashboard_Inventur_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Inventur_Title));
        public static string Settings_Dashboard_ListVisible_Description => ResourceManager.GetString(nameof(Settings_Dashboard_ListVisible_Description));
        public static string Settings_Dashboard_ListVisible_Title => ResourceManager.GetString(nameof(Settings_Dashboard_ListVisible_Title));
        public static string Settings_Dashboard_Paket_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Paket_Title));
        public static string Settings_Dashboard_Pickliste_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Pickliste_Title));
        public static string Settings_Dashboard_Pickwagen_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Pickwagen_Title));
        public static string Settings_Dashboard_Steps_Description => ResourceManager.GetString(nameof(Settings_Dashboard_Steps_Description));
        public static string Settings_Dashboard_Steps_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Steps_Title));
        public static string Settings_Dashboard_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Title));
        public static string Settings_Dashboard_Versandboxen_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Versandboxen_Title));
        public static string Settings_Dashboard_Visible_Description => ResourceManager.GetString(nameof(Settings_Dashboard_Visible_Description));
        public static string Settings_Dashboard_Visible_Title => ResourceManager.GetString(nameof(Settings_Dashboard_Visible_Title));
        public static string Settings_Dashboard_WidgetType_Description => ResourceManager.GetString(nameof(Settings_Dashboard_WidgetType_Description));
        public static string Settings_Dashboard_WidgetType_Title => ResourceManager.GetString(nameof(Settings_Dashboard_WidgetType_Title));
    }
}
