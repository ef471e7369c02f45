/*
 * Turns scanner result broadcasts into barcode events. An intent passes only if it has an action
 * and extras, its action equals IntentAction, and it carries the barcode extra. Its string is then
 * handed to the base class through OnBarcodeReceived.
 */
using Android.Content;

using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class DefaultBarcodeScanReceiver : BarcodeScanReceiver
    {
        public const string IntentAction = "jtlwms.action.SCANNER_RESULT";
        private const string IntentBarcodeExtra = "barcode_string";

        public DefaultBarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
            : base(logger, applicationController)
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Any missing piece ends handling silently, without logging or calling the base class.
            if (intent == null || intent.Action == null || intent.Extras == null)
            {
                return;
            }

            // Broadcasts with another action, or lacking the barcode key, are ignored.
            if (!intent.Action.Equals(IntentAction) || !intent.Extras.ContainsKey(IntentBarcodeExtra))
            {
                return;
            }

            var barcode = intent.GetStringExtra(IntentBarcodeExtra);
            OnBarcodeReceived(barcode);
        }
    }
}
