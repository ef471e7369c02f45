/*
 * Holds the culture that the formatter, parser and localization classes derive from and read at
 * each call.
 */
using System;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class LocaleContainer : ILocaleContainer
    {
        private CultureInfo locale;

        public LocaleContainer(CultureInfo locale)
        {
            this.locale = locale ?? throw new ArgumentNullException(nameof(locale));
        }

        /// <summary>
        /// Settable, so the culture can be switched after construction without recreating the
        /// object.
        /// </summary>
        public CultureInfo Locale 
        { 
            get
            {
                return locale;
            }
            set
            {
                locale = value;
            }
        }
    }
}
