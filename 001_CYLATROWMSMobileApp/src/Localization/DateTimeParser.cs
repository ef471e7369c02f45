/*
 * Parses user-entered dates in the culture's short date order while accepting several separators
 * and a two-digit year, returning null when nothing matches.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class DateTimeParser : LocaleContainer, IDateTimeParser
    {
        public DateTimeParser(CultureInfo locale) : base(locale)
        {
        }

        public DateTime? ParseDateString(string input)
        {
            string trennerShortDatePattern = Locale.DateTimeFormat.DateSeparator;
            // A second set of patterns with a two-digit year; if the short pattern has no yyyy,
            // these equal the four-digit ones.
            string pattern = Locale.DateTimeFormat.ShortDatePattern.Replace(@"yyyy", @"yy");

            // Each base pattern is offered without separator and with '.', '/' or ','; for
            // dd.MM.yyyy with separator '.', this includes ddMMyyyy, dd,MM,yyyy and ddMMyy.
            string[] acceptablePatterns = new string[]
            {
                Locale.DateTimeFormat.ShortDatePattern.Replace(trennerShortDatePattern, string.Empty),
                Locale.DateTimeFormat.ShortDatePattern.Replace(trennerShortDatePattern, "."),
                Locale.DateTimeFormat.ShortDatePattern.Replace(trennerShortDatePattern, "/"),
                Locale.DateTimeFormat.ShortDatePattern.Replace(trennerShortDatePattern, ","),
                pattern.Replace(trennerShortDatePattern, string.Empty),
                pattern.Replace(trennerShortDatePattern, "."),
                pattern.Replace(trennerShortDatePattern, "/"),
                pattern.Replace(trennerShortDatePattern, ",")
            };

            DateTime? result = null;
            DateTime resultDate;
            // Null or unmatched input yields null rather than an exception; leading, trailing and
            // inner whitespace is tolerated.
            if (DateTime.TryParseExact(input, acceptablePatterns, Locale, DateTimeStyles.AllowWhiteSpaces, out resultDate))
            {
                result = resultDate;
            }
            return result;
        }
    }
}
