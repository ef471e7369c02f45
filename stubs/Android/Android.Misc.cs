// Stand-in for Mono.Android's Android.Util, Android.Provider, Android.Net, Android.Media (ToneGenerator),
// Android.Speech.Tts (TextToSpeech) and Xamarin.Android.Net (AndroidClientHandler). Played tones and spoken texts
// are kept, in order, for the host to display and clear.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Content;
using Android.OS;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2.0f;

        public int WidthPixels { get; set; } = 720;

        public int HeightPixels { get; set; } = 1280;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        }

        public override string ToString()
        {
            return this.uriString;
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3,
        Notification = 5
    }

    public enum Tone
    {
        PropBeep = 24,
        PropAck = 25,
        PropNack = 26,
        PropPrompt = 27,
        PropBeep2 = 28
    }

    /// <summary>
    /// Plays the platform's tones, which need no sound resources.
    /// </summary>
    public class ToneGenerator : Java.Lang.Object
    {
        public ToneGenerator(Stream streamType, int volume)
        {
        }

        public static List<Tone> PlayedTones { get; } = new List<Tone>();

        public bool StartTone(Tone toneType, int durationMs)
        {
            lock (PlayedTones)
            {
                PlayedTones.Add(toneType);
            }

            return true;
        }

        public void Release()
        {
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult
    {
        Error = -1,
        Success = 0
    }

    public enum QueueMode
    {
        Flush = 0,
        Add = 1
    }

    public enum LanguageAvailableResult
    {
        MissingData = -1,
        Available = 0,
        CountryAvailable = 1
    }

    /// <summary>
    /// The speech engine: ready once OnInit has been called back on the main thread.
    /// </summary>
    public class TextToSpeech : Java.Lang.Object
    {
        public TextToSpeech(Context context, IOnInitListener listener)
        {
            new Handler(Looper.MainLooper).Post(() => listener.OnInit(OperationResult.Success));
        }

        public interface IOnInitListener
        {
            void OnInit(OperationResult status);
        }

        public static List<string> SpokenTexts { get; } = new List<string>();

        public LanguageAvailableResult SetLanguage(Java.Util.Locale locale)
        {
            return LanguageAvailableResult.CountryAvailable;
        }

        public OperationResult Speak(string text, QueueMode queueMode, Bundle parameters, string utteranceId)
        {
            lock (SpokenTexts)
            {
                SpokenTexts.Add(text);
            }

            return OperationResult.Success;
        }
    }
}

namespace Xamarin.Android.Net
{
    /// <summary>
    /// Android's HTTP message handler; its timeouts are kept as set.
    /// </summary>
    public class AndroidClientHandler : HttpClientHandler
    {
        public TimeSpan ConnectTimeout { get; set; }

        public TimeSpan ReadTimeout { get; set; }
    }
}
