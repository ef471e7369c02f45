/*
 * Handles result broadcasts that use the nlscan actions. A result intent must carry the barcode
 * extra and a scan state, read from SCAN_STATE or, failing that, from EXTRA_SCAN_STATE. Only a
 * state equal to "ok" passes the barcode on to OnBarcodeReceived.
 */
using Android.Content;

using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class NewlandBarcodeScanReceiver : BarcodeScanReceiver
    {
        public const string ReceiverIntentAction = "nlscan.action.SCANNER_RESULT";
        public const string TriggerIntentAction = "nlscan.action.SCANNER_TRIG";
        public const string TriggerModel = "MT65";
        private const string ReceiverIntentStatusExtra = "SCAN_STATE";
        private const string ReceiverIntentBarcodeExtra = "SCAN_BARCODE1";

        public NewlandBarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
            : base(logger, applicationController)
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent == null || intent.Action == null || intent.Extras == null)
            {
                return;
            }

            // Any other action, including TriggerIntentAction, falls through and is ignored
            // without error.
            if (intent.Action.Equals(ReceiverIntentAction) && intent.Extras.ContainsKey(ReceiverIntentBarcodeExtra))
            {
                string scanStatus;
                // Example: extras SCAN_BARCODE1 and EXTRA_SCAN_STATE="ok" fail this check, take
                // the second branch and still deliver the barcode.
                if (intent.Extras.ContainsKey(ReceiverIntentStatusExtra))
                {
                    scanStatus = intent.GetStringExtra(ReceiverIntentStatusExtra);
                }
                else if (intent.Extras.ContainsKey($"EXTRA_{ReceiverIntentStatusExtra}"))
                {
                    scanStatus = intent.GetStringExtra(string.Format("EXTRA_{0}", ReceiverIntentStatusExtra));
                }
                else
                {
                    // With neither state key present, the barcode is dropped.
                    return;
                }
                
                // The comparison is case-sensitive, so "OK" or any other state drops the scan
                // without a callback.
                if (scanStatus.Equals("ok"))
                {
                    var barcode = intent.GetStringExtra(ReceiverIntentBarcodeExtra);
                    OnBarcodeReceived(barcode);
                }
            }
        }
    }
}
