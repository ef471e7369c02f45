using System;
using Android.Content;
using Android.Speech.Tts;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Speaks texts in the device language. The engine starts with the first text, which is
    /// spoken once the engine reports it is ready.
    /// </summary>
    public class TextToSpeechBroadcaster : Java.Lang.Object, ITextToSpeechBroadcaster, TextToSpeech.IOnInitListener
    {
        private readonly Context context;
        private TextToSpeech textToSpeech;
        private bool isInitialized;
        private string pendingText;

        public TextToSpeechBroadcaster(Context context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public void BroadcastTextToSpeech(string text)
        {
            if (!isInitialized)
            {
                // Only the latest text waits for the engine.
                pendingText = text;
                if (textToSpeech == null)
                {
                    textToSpeech = new TextToSpeech(context, this);
                }

                return;
            }

            Speak(text);
        }

        public void OnInit(OperationResult status)
        {
            isInitialized = true;
            textToSpeech.SetLanguage(Java.Util.Locale.Default);

            if (pendingText != null)
            {
                Speak(pendingText);
                pendingText = null;
            }
        }

        private void Speak(string text)
        {
            // A new text interrupts the one being spoken.
            textToSpeech.Speak(text, QueueMode.Flush, null, Guid.NewGuid().ToString());
        }
    }
}
