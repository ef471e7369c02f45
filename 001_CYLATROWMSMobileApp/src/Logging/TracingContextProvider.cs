/*
 * Assembles a plain-text diagnostic report from login data of the current mobile server, app and
 * device information, configured servers and app settings, optionally followed by the log file
 * content. Each user getter returns an empty string when there is no current server or anonymised
 * feedback is enabled, and in the anonymised case the report leaves out the user block entirely.
 * GetTracingContextWithoutLog and GetTracingContext share one builder routine; the latter appends
 * the log after awaiting the log manager. Settings are read at each call, so the report reflects
 * the state at that moment.
 */
using System.Text;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Logging
{
    public class TracingContextProvider : ITracingContextProvider
    {
        /// <summary>
        /// Used only to read the log file content for GetTracingContext.
        /// </summary>
        private readonly ILogManager logManager;
        /// <summary>
        /// Source of the current and other mobile servers, the anonymisation flag and every setting
        /// in the report.
        /// </summary>
        private readonly ISettingsData settingsData;
        private readonly IApplicationInfo applicationInfo;

        public TracingContextProvider(ILogManager logManager, ISettingsData settingsData, IApplicationInfo applicationInfo)
        {
            this.logManager = logManager ?? throw new System.ArgumentNullException(nameof(logManager));
            this.settingsData = settingsData ?? throw new System.ArgumentNullException(nameof(settingsData));
            this.applicationInfo = applicationInfo ?? throw new System.ArgumentNullException(nameof(applicationInfo));
        }

        public string GetTracingContextWithoutLog()
        {
            var builder = new StringBuilder();
            FillBuilderWithTracingContextWithoutLog(builder);

            return builder.ToString();
        }

        /// <summary>
        /// Joins login name, display name, e-mail and company with spaces; a null value leaves an
        /// empty slot, so missing fields produce consecutive spaces.
        /// </summary>
        public string GetUserId()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            // Each user getter repeats this guard, so anonymisation also blanks values read
            // directly, not only in the report.
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            return string.Format("{0} {1} {2} {3}", mobileServer.LastLoginUserName, mobileServer.LastLoginUserDisplayName, mobileServer.LastLoginUserEmail, mobileServer.LastLoginUserFirma);
        }

        public string GetUserFirma()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            return mobileServer.LastLoginUserFirma;
        }

        public string GetUserTelefon()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            return mobileServer.LastLoginUserTelefon;
        }

        public string GetUserAuthId()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            return mobileServer.LastLoginUserAuthId;
        }

        public string GetUserEmail()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            return mobileServer.LastLoginUserEmail;
        }


        public string GetUserName()
        {
            var mobileServer = settingsData.CurrentMobileServer;
            if (mobileServer == null || settingsData.FeedbackSendAnonymisedEnabled)
            {
                return string.Empty;
            }

            // Login name followed by display name, as written on the Benutzer line of the report.
            return $"{mobileServer.LastLoginUserName} {mobileServer.LastLoginUserDisplayName}";
        }

        public async Task<string> GetTracingContext()
        {
            StringBuilder builder = new StringBuilder();
            FillBuilderWithTracingContextWithoutLog(builder);
            // The log follows the context lines, so the report starts with the same text
            // GetTracingContextWithoutLog returns.
            builder.AppendLine("Log:")
                .AppendLine(await logManager.GetLogFileContent());
            return builder.ToString();
        }

        private void FillBuilderWithTracingContextWithoutLog(StringBuilder builder)
        {
            // Without a current server but with anonymisation off, the user lines still appear,
            // each with an empty value.
            if (!settingsData.FeedbackSendAnonymisedEnabled)
            {
                builder.AppendFormat("Benutzer: {0}", GetUserName())
                    .AppendLine()
                    .AppendFormat("Firma: {0}", GetUserFirma())
                    .AppendLine()
                    .AppendFormat("E-Mail: {0}", GetUserEmail())
                    .AppendLine()
                    .AppendFormat("Telefon: {0}", GetUserTelefon())
                    .AppendLine()
                    .AppendFormat("Auth-ID: {0}", GetUserAuthId())
                    .AppendLine();
            }           

            // The Locale line reports CultureInfo.CurrentCulture, not the culture held by the
            // localization classes; the server version is empty when there is no current server.
            builder.AppendFormat("App Version: {0}", applicationInfo.GetTechnicalVersion())
                .AppendLine()
                .AppendFormat("Core Version: {0}", applicationInfo.GetCoreLibraryVersion())
                .AppendLine()
                .AppendFormat("Modell: {0} ({1})", applicationInfo.GetDeviceInfo(), applicationInfo.GetOsVersion())
                .AppendLine()
                .AppendFormat("Locale: {0}", System.Globalization.CultureInfo.CurrentCulture.DisplayName)
                .AppendLine()
                .AppendFormat("Server-Version: {0}", settingsData.CurrentMobileServer?.Version)
                .AppendLine()
                .AppendFormat("Current MobileServer: {0}", CreateContextForMobileServer(settingsData.CurrentMobileServer))
                .AppendLine()
                .AppendLine("Andere MobileServers:");

            // Lists each configured server other than the current one, one per line with a leading
            // dash, as name and URL.
            foreach (MobileServer server in settingsData.MobileServers)
            {
                if (server != settingsData.CurrentMobileServer)
                {
                    builder.AppendFormat("- {0}", CreateContextForMobileServer(server))
                        .AppendLine();
                }
            }

            // Settings are written as raw values, so booleans appear as True or False, and the
            // Bluetooth line is empty when no device is stored.
            builder.AppendLine("Settings:")
                .AppendFormat("BluetoothAddress: {0}", CreateContextForBluetoothDeviceDescription(settingsData.LatestBluetoothDevice))
                .AppendLine()
                .AppendFormat("BluetoothAutoConnectionEnabled: {0}", settingsData.BluetoothAutoConnectionEnabled)
                .AppendLine()
                .AppendFormat("AutoFocusEnabled: {0}", settingsData.AutoFocusEnabled)
                .AppendLine()
                .AppendFormat("ConnectionTimeout: {0}", settingsData.ConnectionTimeout)
                .AppendLine();

            builder
                .AppendFormat("BoxenBestaetigungDuration: {0}", settingsData.BoxenBestaetigungDuration)
                .AppendLine()
                .AppendFormat("SpeakerEnabled: {0}", settingsData.SpeakerEnabled)
                .AppendLine()
                .AppendFormat("ControlSoundEnabled: {0}", settingsData.ControlSoundEnabled)
                .AppendLine()
                .AppendFormat("ReadySoundEnabled: {0}", settingsData.ReadySoundEnabled)
                .AppendLine()
                .AppendFormat("ErrorSoundEnabled: {0}", settingsData.ErrorSoundEnabled)
                .AppendLine()
                .AppendFormat("ConfirmationSoundEnabled: {0}", settingsData.ConfirmationSoundEnabled)
                .AppendLine()
                .AppendFormat("KeyboardVisible: {0}", settingsData.KeyboardVisible)
                .AppendLine()
                .AppendFormat("QuantityPrefixEnabled: {0}", settingsData.QuantityPrefixEnabled)
                .AppendLine()
                .AppendFormat("NumPadAutoOpenEnabled: {0}", settingsData.NumPadAutoOpenEnabled)
                .AppendLine()
                .AppendFormat("EingabeLayout: {0}", settingsData.EingabeLayout)
                .AppendLine();
        }


        /// <summary>
        /// Renders a server as name and URL separated by a space, or as empty for null, so the line
        /// keeps its label when nothing is selected.
        /// </summary>
        private string CreateContextForMobileServer(MobileServer mobileServer)
        {
            if (mobileServer == null)
            {
                return string.Empty;
            }

            return string.Format("{0} {1}", mobileServer.Name, mobileServer.Url);
        }

        /// <summary>
        /// Same format for the last Bluetooth device: name and identifier, or empty when none is
        /// stored.
        /// </summary>
        private string CreateContextForBluetoothDeviceDescription(BluetoothDeviceDescription deviceDescription)
        {
            if (deviceDescription == null)
            {
                return string.Empty;
            }
            return string.Format("{0} {1}", deviceDescription.Name, deviceDescription.Identifier);
        }
    }
}
