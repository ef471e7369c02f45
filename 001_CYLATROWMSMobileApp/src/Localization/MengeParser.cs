/*
 * Parses quantity text in the held culture and rounds it to the four decimals the formatter shows.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class MengeParser : LocaleContainer, IMengeParser
    {
        public MengeParser(CultureInfo locale) : base(locale)
        {
        }

        public double ParseMenge(string menge)
        {
            // Throws on null or unreadable text instead of returning a default.
            double mengeDouble = double.Parse(menge, Locale);
            return Math.Round(mengeDouble, 4);
        }
    }
}
