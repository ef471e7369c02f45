/*
 * Gives broadcast-based barcode scanners a common base class. Concrete subclasses handle the
 * Android intent and pass the decoded text to OnBarcodeReceived. That method logs the text and
 * hands it to the application controller through HandleBluetoothInput, the same entry point
 * Bluetooth scanner input uses.
 */
using Android.Content;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using System;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public abstract class BarcodeScanReceiver : BroadcastReceiver
    {
        private readonly ILogger logger;
        private readonly IApplicationController applicationController;

        protected BarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
        }

        protected void OnBarcodeReceived(string barcode)
        {
            // A null barcode is dropped without logging. An empty string still reaches the
            // controller.
            if (barcode == null)
            {
                return;
            }
            
            logger.Log("Barcode broadcast: {0}", barcode);
            applicationController.HandleBluetoothInput(barcode);
        }
    }
}
