/*
 * Normalises a platform culture string to the dash form that .NET uses, and splits it into a
 * language code and a locale code; null or empty input is rejected.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class PlatformCulture
    {
        public string PlatformString { get; private set; }
        public string LanguageCode { get; private set; }
        public string LocaleCode { get; private set; }

        public PlatformCulture (string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
            {
                throw new ArgumentNullException("platformCultureString");
            }

            PlatformString = platformCultureString.Replace("_", "-"); // .NET expects dash, not underscore
            // A dash at index 0 does not count as a separator. Only the first two parts are read,
            // so "en_US" gives "en" and "US", and "zh-Hans-CN" gives "zh" and "Hans".
            if (PlatformString.IndexOf("-", StringComparison.Ordinal) > 0)
            {
                var dashIndex = PlatformString.Split('-');
                LanguageCode = dashIndex[0];
                LocaleCode = dashIndex[1];
            }
            else
            {
                // Input with no dash, such as "en", leaves LocaleCode empty rather than null.
                LanguageCode = PlatformString;
                LocaleCode = string.Empty;
            }
        }

        public override string ToString ()
        {
            return PlatformString;
        }
    }
}
