/*
 * Every instance opens the same preferences file in private mode, so values written through one
 * instance are read by all others. Each Save call opens an editor, writes one key and calls Apply.
 * Apply updates the in-memory values at once and writes to disk later, so a Load right after a
 * Save already sees the new value.
 */
using System;
using Android.Content;
using CYLATRO.WMS.MobileApp.Service;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Keeps the settings in the application's shared preferences; objects are stored as JSON
    /// strings.
    /// </summary>
    public class Storage : IStorage
    {
        private const string PreferencesName = "Storage";

        private readonly ISharedPreferences preferences;

        public Storage(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            preferences = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public bool LoadBool(string key, bool defaultValue = false)
        {
            // Android's typed getters throw if the key was stored with a different type, for
            // example a key written with SaveInt and read with LoadBool.
            return preferences.GetBoolean(key, defaultValue);
        }

        public int LoadInt(string key, int defaultValue = 0)
        {
            return preferences.GetInt(key, defaultValue);
        }

        public string LoadString(string key, string defaultValue = null)
        {
            return preferences.GetString(key, defaultValue);
        }

        /// <summary>
        /// A missing key gives null.
        /// </summary>
        public TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class
        {
            string json = preferences.GetString(key, null);
            // A key written with SaveObject(key, null) holds the JSON text "null", which also
            // deserializes to null.
            return json == null ? null : JsonConvert.DeserializeObject<TInstanceType>(json);
        }

        public void SaveBool(string key, bool value)
        {
            preferences.Edit().PutBoolean(key, value).Apply();
        }

        public void SaveInt(string key, int value)
        {
            preferences.Edit().PutInt(key, value).Apply();
        }

        public void SaveString(string key, string value)
        {
            preferences.Edit().PutString(key, value).Apply();
        }

        public void SaveObject(string key, object value)
        {
            // Uses Json.NET's default settings, so LoadObject needs a type whose shape matches the
            // stored JSON.
            preferences.Edit().PutString(key, JsonConvert.SerializeObject(value)).Apply();
        }
    }
}
