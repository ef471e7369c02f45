using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Localization
{
    /// <summary>
    /// Localized text in the culture of Locale.
    /// </summary>
    public interface ILocalizationProvider : ILocaleContainer
    {
        /// <summary>
        /// Returns the localized string for the key
        /// </summary>
        /// <param name="key">The name of the Resource</param>
        /// <param name="args">Additional arguments for the String.Format method</param>
        /// <returns>Localized string or empty string</returns>
        string Localize(string key, params object[] args);

        /// <summary>
        /// The serverside Api may send ResourceKeys to the client. This method can localize these keys.
        /// 
        /// For example:
        /// 
        ///  Client asks: "What is the status?"
        /// 
        ///  Server answers: {"Key":"StatusResourceKey","Value":"SuccessStatusResourceKey"}
        /// 
        ///  With this method, the client can localize "SuccessStatusResourceKey"
        /// 
        /// </summary>
        /// <param name="key">a ResourceKey send by the Serverside Api</param>
        /// <param name="args">Additional arguments for the String.Format method</param>
        /// <returns>Localized string or empty string</returns>
        string LocalizeServer(string key, params object[] args);

        /// <summary>
        /// This method works the same like LocalizeWithDefault(..) but is intended
        /// to localize strings which where received from the Seriverside Api.
        /// 
        /// Use this method whenever you need to localize a string from a ResourceKey
        /// received by the server but want to set a default value if the ResourceKey
        /// could not be localized.
        /// 
        /// For example:
        /// 
        ///  Client asks: "What is the status?"
        /// 
        ///  Server answers: {"Key":"StatusResourceKey","Value":"SuccessStatusResourceKey"}
        /// 
        ///  With this method, the client can localize "SuccessStatusResourceKey". If it could
        ///  not be localized (in which case it would return the "SuccessStatusResourceKey")
        ///  it would return the string passed via the fallbackValue parameter
        /// 
        /// </summary>
        /// <param name="key">a ResourceKey send by the Serverside Api</param>
        /// <param name="fallbackValue">string to return if localization of the ResourceKey is unsuccessfull</param>
        /// <param name="args">Additional arguments for the String.Format method</param>
        /// <returns>Localized string or value of the fallbackValue parameter</returns>
        string LocalizeServerWithDefault(string key, string fallbackValue, params object[] args);

        /// <summary>
        /// This method works like the simple Localize(..) but allows you to specify a fallback value.
        /// 
        /// Use this method whenever you need to localize a string but want to set a default value if the ResourceKey
        /// could not be localized.
        /// 
        /// </summary>
        /// <param name="key">a ResourceKey</param>
        /// <param name="fallbackValue">string to return if localization of the ResourceKey is unsuccessfull</param>
        /// <param name="args">Additional arguments for the String.Format method</param>
        /// <returns>Localized string or value of the fallbackValue parameter</returns>
        string LocalizeWithDefault(string key, string fallbackValue, params object[] args);

    }
}
