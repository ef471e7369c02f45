/*
 * Looks up translated strings for the held culture in two resource sets of one assembly, one for
 * app texts and one for keys sent by the server, and formats them with optional arguments.
 * Localize and LocalizeServer are the with-default methods with a null fallback, so a missing
 * entry gives null.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class ResourceLocalizationProvider : LocaleContainer, ILocalizationProvider
    {
        private readonly ResourceManager resourceManager;
        private readonly ResourceManager serverResourceManager;

        public ResourceLocalizationProvider(string baseName, string serverBaseName, Assembly assembly, CultureInfo cultureInfo) : base(cultureInfo)
        {
            if (baseName == null)
            {
                throw new ArgumentNullException(nameof(baseName));
            }
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // Both managers read from the same assembly; only the base names differ.
            resourceManager = new ResourceManager(baseName, assembly);
            serverResourceManager = new ResourceManager(serverBaseName, assembly);
        }

        public string Localize(string key, params object[] args)
        {
            return LocalizeWithDefault(key, null, args);
        }

        public string LocalizeServer(string key, params object[] args)
        {
            return LocalizeServerWithDefault(key, null, args);
        }

        public string LocalizeWithDefault(string key, string fallbackValue, params object[] args)
        {
            string result = null;
            // A null key skips the lookup and goes straight to the fallback.
            if (key != null)
            {
                result = resourceManager.GetString(key, Locale);
            }

            // The fallback is returned unformatted, so arguments are applied only to found
            // resource strings, and only when at least one is given.
            if (result == null)
            {
                result = fallbackValue;
            }
            else if (args.Length > 0)
            {
                result = string.Format(result, args);
            }
            return result;
        }

        public string LocalizeServerWithDefault(string key, string fallbackValue, params object[] args)
        {
            string result = null;
            if (key != null)
            {
                // Same rules as LocalizeWithDefault, applied to the server resource set.
                result = serverResourceManager.GetString(key, Locale);
            }

            if (result == null)
            {
                result = fallbackValue;
            }
            else if (args.Length > 0)
            {
                result = string.Format(result, args);
            }
            return result;
        }
    }
}
