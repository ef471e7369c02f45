using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Service
{
    /// <summary>
    /// Key-value store for settings; loads give the default when the key is missing.
    /// </summary>
    public interface IStorage
    {     
        bool LoadBool(string key, bool defaultValue = false);
        int LoadInt(string key, int defaultValue = 0);
        string LoadString(string key, string defaultValue = null);
        /// <summary>
        /// TInstanceType:
        /// The return value is JSON - Serialized the via (saveObject) saved object with properties
        /// Only classes with public and also deserializable members can be used with this method, (e.x no unity related types) 
        /// </summary>
        TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class;   

        void SaveBool(string key, bool value);
        void SaveInt(string key, int value);
        void SaveString(string key, string value);
        /// <summary>
        /// <para>
        /// JsonSerializer:
        /// Saves an Object to Storage via JSONSerializer, only classes with public and also deserializable members can be used with this method,
        /// (e.x no unity related types)
        /// </para> 
        /// </summary>
        void SaveObject(string key, object value);    
    }
}
