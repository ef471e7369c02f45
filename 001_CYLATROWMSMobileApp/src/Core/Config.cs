/*
 * Collects application-wide setting defaults and lower limits, the key names under which settings
 * and other values are stored, and one date formatting helper. All values are compile-time
 * constants, so code that uses them compiles their values in.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Core
{
    public static class Config
    {
        /// <summary>
        /// The default connect timeout is paired with ConnectTimeoutMin as its lower bound.
        /// BoxenBestaetigungDuration follows the same default-and-minimum pattern.
        /// </summary>
        public const int ConnectTimeout = 30000;
        public const int ConnectTimeoutMin = 1_000;

        public const int BoxenBestaetigungDurationDefault = 5000;
        public const int BoxenBestaetigungDurationMin = 1_000;

        public const bool IsSpeakerEnabledDefault = true;
        public const bool IsBluetoothAutoConnectEnabledDefault = false;
        public const bool IsAutoFocusEnabledDefault = true;
        public const bool IsKeyboardVisibleDefault = true;
        public const bool IsControlSoundEnabledDefault = true;
        public const bool IsReadySoundEnabledDefault = true;
        public const bool IsErrorSoundEnabledDefault = true;
        public const bool IsConfirmationSoundEnabledDefault = true;
        public const double Tolerance = 0.01;
        public const bool IsQuantityPrefixEnabledDefault = true;
        public const bool IsNumPadAutoOpenEnabledDefault = false;
        /// <summary>
        /// Both names describe millisecond durations for the waiting dialog: how long it is held
        /// back, and the minimum time it stays once shown.
        /// </summary>
        public const int TimeInMillisecoundsWaitingDialogShouldNotBeDisplayed = 1000;
        public const int MinTimeInMillisecoundsWaitingDialogShouldBeDisplayed = 1000;
        public const MengenEingabeLayout MengenEingabeLayoutDefault = MengenEingabeLayout.Layout1;
        public const NachschubSortierung NachschubSortierungDefault = NachschubSortierung.Lagerplatzsortierung;
        public const SortDirection NachschubSortierungReihenfolgeDefault = SortDirection.ASC;

        /// <summary>
        /// Each key is produced by nameof, so its stored string equals the constant's own
        /// identifier. Renaming a constant therefore changes the key, and values saved under the
        /// old name would no longer be found.
        /// </summary>
        public static class StorageKeys
        {
            public const string MobileServers = nameof(MobileServers);
            public const string CurrentMobileServer = nameof(CurrentMobileServer);
            public const string ConnectionTimeout = nameof(ConnectionTimeout);
            public const string BoxenBestaetigungDuration = nameof(BoxenBestaetigungDuration);
            public const string AutoBoxenBestaetigung = nameof(AutoBoxenBestaetigung);
            public const string BluetoothAutoConnectionEnabled = nameof(BluetoothAutoConnectionEnabled);
            public const string AutoFocusEnabled = nameof(AutoFocusEnabled);
            public const string SpeakerEnabled = nameof(SpeakerEnabled);
            public const string ControlSoundEnabled = nameof(ControlSoundEnabled);
            public const string ReadySoundEnabled = nameof(ReadySoundEnabled);
            public const string ErrorSoundEnabled = nameof(ErrorSoundEnabled);
            public const string ConfirmationSoundEnabled = nameof(ConfirmationSoundEnabled);
            public const string KeyboardVisible = nameof(KeyboardVisible);
            public const string QuantityPrefixEnabled = nameof(QuantityPrefixEnabled);
            public const string LatestBluetoothDevice = nameof(LatestBluetoothDevice);
            public const string NumPadAutoOpenEnabled = nameof(NumPadAutoOpenEnabled);
            public const string EingabeLayout = nameof(EingabeLayout);
            
            /// <summary>
            /// A second group of keys, named after domain entities rather than settings.
            /// </summary>
            public const string Pickliste = nameof(Pickliste);
            public const string Paket = nameof(Paket);
            public const string Auftrag = nameof(Auftrag);
            public const string Inventur = nameof(Inventur);
            public const string Versandboxen = nameof(Versandboxen);
            public const string Pickwagen = nameof(Pickwagen);
            
            public const string NachschubSortierung = nameof(NachschubSortierung);
            public const string NachschubSortierungReihenfolge = nameof(NachschubSortierungReihenfolge);
            public const string NachschubPlatzSortEinlagerungsdatumEnabled = nameof(NachschubPlatzSortEinlagerungsdatumEnabled);
            public const string FeedbackSendAnonymisedEnabled = nameof(FeedbackSendAnonymisedEnabled);
        }

        /// <summary>
        /// Uses the device's current culture, so the same date prints differently depending on
        /// locale settings.
        /// </summary>
        public static string DateToString(DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture);
        }
    }
}
