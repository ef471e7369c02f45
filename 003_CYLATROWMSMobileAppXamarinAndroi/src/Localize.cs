using System;
using System.Globalization;
using System.Threading;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class Localize : ILocalize
    {
        private readonly ILogger logger;

        public Localize(ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Sets the formatting and UI culture of the calling thread only, so other threads keep
        /// their own. ci must not be null because its Name is logged.
        /// </summary>
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            logger.Log($"CurrentCulture set: {ci.Name}");
        }

        /// <summary>
        /// Resolves the device locale in three steps: the mapped full tag, then the language part
        /// alone, then "en". The result is never null.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            Java.Util.Locale androidLocale = Java.Util.Locale.Default;

            // Java writes locales as "de_CH". The underscore is replaced so the tag becomes
            // "de-CH" before it is mapped.
            string netLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-"));

            CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException exception1)
            {
                try
                {
                    // Android locale not valid for .NET, try process just the language without the region
                    string fallback = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
                    logger.Log($"{netLanguage} failed, trying {fallback} ({exception1.Message})");

                    ci = new CultureInfo(fallback);
                }
                catch (CultureNotFoundException exception2)
                {
                    // Android language not valid for .NET, Fallback to English.
                    logger.Log($"{netLanguage} couldn't be set, using 'en' ({exception2.Message})");
                    ci = new CultureInfo("en");
                }
            }

            return ci;
        }

        /// <summary>
        /// Only the listed tags are remapped. Every other tag passes through unchanged, e.g.
        /// "fr-FR" stays "fr-FR".
        /// </summary>
        private string AndroidToDotnetLanguage(string androidLanguage)
        {
            logger.Log($"Android Language:{androidLanguage}");

            // certain languages need to be converted to CultureInfo equivalent

            string netLanguage = androidLanguage;
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture  
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;

                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET 
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH": // 	"Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
            }

            logger.Log($".NET Language/Locale:{netLanguage}");

            return netLanguage;
        }

        /// <summary>
        /// Returns the language code alone, e.g. "pt" for "pt-BR". The exception is "gsw", which
        /// becomes "de-CH".
        /// </summary>
        private string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            logger.Log($".NET Fallback Language:{platCulture.LanguageCode}");

            string netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);

            // Map to dot net's known languages
            string fullFallback = platCulture.LanguageCode;
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH";
                    break;
            }

            logger.Log($".NET Fallback Language/Locale:{netLanguage} (application-specific)");

            return netLanguage;
        }
    }
}
