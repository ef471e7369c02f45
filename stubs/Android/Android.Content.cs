// Stand-in for Mono.Android's Android.Content (with .PM and .Res): contexts, broadcasts and shared preferences.
// Broadcasts go to the receivers whose filter has the intent's action, on the main thread, as on Android;
// shared preferences keep their values in a file under the data folder (Android.OS.Environment.DataDirectory),
// so they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public enum TrimMemory
    {
        RunningModerate = 5,
        RunningLow = 10,
        RunningCritical = 15,
        UiHidden = 20,
        Background = 40,
        Moderate = 60,
        Complete = 80
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        private static readonly List<Registration> registrations = new List<Registration>();
        private static readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
        private static readonly Resources resources = new Resources();
        private static readonly InputMethodManager inputMethodManager = new InputMethodManager();

        public virtual Context ApplicationContext => global::Android.App.Application.Context;

        /// <summary>
        /// There is no manifest: the package is named after the application class's namespace.
        /// </summary>
        public string PackageName => global::Android.App.Application.Context.GetType().Namespace.ToLowerInvariant();

        public PackageManager PackageManager => new PackageManager(this);

        public Resources Resources => resources;

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (registrations)
            {
                registrations.Add(new Registration(this, receiver, filter));
            }

            // Always null in this stub, unlike Android, which returns the latest sticky broadcast
            // that matches the filter when there is one.
            return null;
        }

        /// <summary>
        /// Removes every registration of the receiver made through this context.
        /// </summary>
        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (registrations)
            {
                if (registrations.RemoveAll(r => r.Context == this && r.Receiver == receiver) == 0)
                {
                    throw new ArgumentException("Receiver not registered: " + receiver);
                }
            }
        }

        /// <summary>
        /// Each registration whose filter has the action gets the intent on the main thread, later.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            List<Registration> receivers;
            lock (registrations)
            {
                receivers = registrations.Where(r => r.Filter.HasAction(intent.Action)).ToList();
            }

            var handler = new Handler(Looper.MainLooper);
            foreach (var registration in receivers)
            {
                handler.Post(() => registration.Receiver.OnReceive(registration.Context, intent));
            }
        }

        /// <summary>
        /// Empty body in this stub: no activity starts and nothing is thrown. Android launches the
        /// activity the intent resolves to, or throws ActivityNotFoundException.
        /// </summary>
        public void StartActivity(Intent intent)
        {
        }

        public Java.IO.File GetExternalFilesDir(string type)
        {
            // The type argument is ignored here, so every type gives the same files folder.
            // Android returns a subfolder named by the type when the type is not null.
            string path = Path.Combine(global::Android.OS.Environment.DataDirectory.AbsolutePath, "media", "0", "Android", "data", this.PackageName, "files");
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            string path = this.GetSharedPreferencesPath(name);
            lock (preferences)
            {
                if (!preferences.TryGetValue(path, out var sharedPreferences))
                {
                    sharedPreferences = new SharedPreferences(path);
                    preferences[path] = sharedPreferences;
                }

                return sharedPreferences;
            }
        }

        public bool DeleteSharedPreferences(string name)
        {
            string path = this.GetSharedPreferencesPath(name);
            lock (preferences)
            {
                preferences.Remove(path);
            }

            bool exists = File.Exists(path);
            File.Delete(path);
            // Returns whether the file existed beforehand, so a missing file gives false. Android
            // returns true whenever no file is left afterwards.
            return exists;
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            // Only the input method service exists in this stub, and any other name gives null.
            // Android returns the matching system service for its other service names.
            return name == InputMethodService ? inputMethodManager : null;
        }

        internal static void DropProcessState()
        {
            lock (registrations)
            {
                registrations.Clear();
            }

            lock (preferences)
            {
                preferences.Clear();
            }
        }

        private string GetSharedPreferencesPath(string name)
        {
            return Path.Combine(global::Android.OS.Environment.DataDirectory.AbsolutePath, "data", this.PackageName, "shared_prefs", name + ".xml");
        }

        private sealed class Registration
        {
            public Registration(Context context, BroadcastReceiver receiver, IntentFilter filter)
            {
                this.Context = context;
                this.Receiver = receiver;
                this.Filter = filter;
            }

            public Context Context { get; }

            public BroadcastReceiver Receiver { get; }

            public IntentFilter Filter { get; }
        }
    }

    public class ContextWrapper : Context
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class Intent : Java.Lang.Object
    {
        private Bundle extras;

        public Intent(string action)
        {
            this.Action = action;
        }

        public string Action { get; }

        /// <summary>
        /// Null while no extra was put.
        /// </summary>
        public Bundle Extras => this.extras == null ? null : new Bundle(this.extras);

        public string GetStringExtra(string name)
        {
            return this.extras?.GetString(name);
        }

        public Intent PutExtra(string name, string value)
        {
            return this.Put(name, value);
        }

        public Intent PutExtra(string name, int value)
        {
            return this.Put(name, value);
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            return this.Put(name, value);
        }

        private Intent Put(string name, object value)
        {
            this.extras = this.extras ?? new Bundle();
            this.extras.Put(name, value);
            return this;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly string action;

        public IntentFilter(string action)
        {
            this.action = action;
        }

        public bool HasAction(string action)
        {
            return action != null && action == this.action;
        }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Clear();

        void Apply();
    }

    /// <summary>
    /// One preferences file, kept as Android keeps it: a map of typed values in XML. A value of
    /// another type than asked for throws, as Android's ClassCastException does.
    /// </summary>
    internal sealed class SharedPreferences : ISharedPreferences
    {
        private readonly string path;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path))
            {
                return;
            }

            foreach (var element in XDocument.Load(path).Root.Elements())
            {
                string key = (string)element.Attribute("name");
                // Only string, int and boolean entries are read here. The long, float and set
                // entries that Android can also write are skipped.
                switch (element.Name.LocalName)
                {
                    case "string":
                        this.values[key] = element.Value;
                        break;
                    case "int":
                        this.values[key] = (int)element.Attribute("value");
                        break;
                    case "boolean":
                        this.values[key] = (bool)element.Attribute("value");
                        break;
                }
            }
        }

        public bool GetBoolean(string key, bool defValue)
        {
            return this.Get(key, defValue);
        }

        public int GetInt(string key, int defValue)
        {
            return this.Get(key, defValue);
        }

        public string GetString(string key, string defValue)
        {
            return this.Get(key, defValue);
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private T Get<T>(string key, T defValue)
        {
            lock (this.values)
            {
                return this.values.TryGetValue(key, out object value) ? (T)value : defValue;
            }
        }

        private void Write()
        {
            var map = new XElement("map");
            foreach (var pair in this.values)
            {
                var element = pair.Value is string text
                    ? new XElement("string", new XAttribute("name", pair.Key), text)
                    : new XElement(pair.Value is bool ? "boolean" : "int", new XAttribute("name", pair.Key), new XAttribute("value", pair.Value));
                map.Add(element);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(this.path));
            new XDocument(map).Save(this.path);
        }

        /// <summary>
        /// Changes are collected and take effect together on Apply; Clear comes first, and a null
        /// string removes its key.
        /// </summary>
        private sealed class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences preferences;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private bool clear;

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                return this.Put(key, value);
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                return this.Put(key, value);
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                return this.Put(key, value);
            }

            public ISharedPreferencesEditor Clear()
            {
                this.clear = true;
                return this;
            }

            public void Apply()
            {
                lock (this.preferences.values)
                {
                    if (this.clear)
                    {
                        this.preferences.values.Clear();
                    }

                    foreach (var change in this.changes)
                    {
                        if (change.Value == null)
                        {
                            this.preferences.values.Remove(change.Key);
                        }
                        else
                        {
                            this.preferences.values[change.Key] = change.Value;
                        }
                    }

                    // Writes the file synchronously on the calling thread while holding the lock.
                    // Android's Apply changes the in-memory values at once and writes to disk in
                    // the background.
                    this.preferences.Write();
                }
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                this.changes[key] = value;
                return this;
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        UiMode = 0x200,
        ScreenSize = 0x400
    }

    [Flags]
    public enum PackageInfoFlags
    {
        None = 0
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    /// <summary>
    /// The installed package is the application's assembly: its version gives the version name
    /// (major.minor) and code (build).
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        private readonly Context context;

        internal PackageManager(Context context)
        {
            this.context = context;
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != this.context.PackageName)
            {
                // Only this app's own package is known here, and the stub throws
                // ArgumentException. Android also finds other installed packages and throws
                // PackageManager.NameNotFoundException for an unknown name.
                throw new ArgumentException("Package not found: " + packageName);
            }

            var version = global::Android.App.Application.Context.GetType().Assembly.GetName().Version;
            return new PackageInfo { VersionName = $"{version.Major}.{version.Minor}", VersionCode = version.Build };
        }
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public enum KeyboardType
    {
        Undefined = 0,
        Nokeys = 1,
        Qwerty = 2,
        N12key = 3
    }

    public enum KeyboardHidden
    {
        Undefined = 0,
        No = 1,
        Yes = 2
    }

    public enum HardKeyboardHidden
    {
        Undefined = 0,
        No = 1,
        Yes = 2
    }

    [Flags]
    public enum UiMode
    {
        TypeNormal = 0x01,
        NightNo = 0x10,
        NightYes = 0x20
    }

    /// <summary>
    /// The device configuration; the host may set other values.
    /// </summary>
    public class Configuration : Java.Lang.Object
    {
        public Configuration()
        {
        }

        public Configuration(Configuration other)
        {
            this.ScreenWidthDp = other.ScreenWidthDp;
            this.ScreenHeightDp = other.ScreenHeightDp;
            this.Orientation = other.Orientation;
            this.Keyboard = other.Keyboard;
            this.KeyboardHidden = other.KeyboardHidden;
            this.HardKeyboardHidden = other.HardKeyboardHidden;
            this.UiMode = other.UiMode;
        }

        public int ScreenWidthDp { get; set; } = 360;

        public int ScreenHeightDp { get; set; } = 640;

        public Orientation Orientation { get; set; } = Orientation.Portrait;

        public KeyboardType Keyboard { get; set; } = KeyboardType.N12key;

        public KeyboardHidden KeyboardHidden { get; set; } = KeyboardHidden.Yes;

        public HardKeyboardHidden HardKeyboardHidden { get; set; } = HardKeyboardHidden.No;

        public UiMode UiMode { get; set; } = UiMode.TypeNormal | UiMode.NightNo;

        public ConfigChanges Diff(Configuration delta)
        {
            ConfigChanges changes = 0;
            // Every differing field counts, even where the delta holds Undefined. Android's Diff
            // skips fields that the delta leaves undefined.
            if (delta.Orientation != this.Orientation)
            {
                changes |= ConfigChanges.Orientation;
            }

            if (delta.ScreenWidthDp != this.ScreenWidthDp || delta.ScreenHeightDp != this.ScreenHeightDp)
            {
                changes |= ConfigChanges.ScreenSize;
            }

            if (delta.Keyboard != this.Keyboard)
            {
                changes |= ConfigChanges.Keyboard;
            }

            if (delta.KeyboardHidden != this.KeyboardHidden || delta.HardKeyboardHidden != this.HardKeyboardHidden)
            {
                changes |= ConfigChanges.KeyboardHidden;
            }

            if (delta.UiMode != this.UiMode)
            {
                changes |= ConfigChanges.UiMode;
            }

            return changes;
        }
    }

    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();
    }

    public class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(Android.Graphics.Color color)
        {
            this.DefaultColor = color;
        }

        public Android.Graphics.Color DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color)
        {
            return new ColorStateList(color);
        }
    }
}
