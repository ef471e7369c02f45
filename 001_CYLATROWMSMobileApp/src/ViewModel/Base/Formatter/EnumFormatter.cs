/*
 * A base for enum formatters. A value becomes a localization key made of its runtime type name, an
 * underscore and its ToString text, and the localization provider then translates that key.
 */
using System;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public abstract class EnumFormatter<T> : IEnumFormatter<T>
    {
        private readonly ILocalizationProvider localizationProvider;

        protected EnumFormatter(ILocalizationProvider localizationProvider)
        {
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        public virtual string FormatEnum(T value)
        {
            string key = GetKeyForEnum(value);

            return localizationProvider.Localize(key);
        }

        protected virtual string GetKeyForEnum(T value)
        {
            // Type TimeInterval and value text V give the key TimeInterval_V; a combined flags
            // value inserts its comma-separated ToString text as is.
            return value.GetType().Name + "_" + value;
        }
    }
}
