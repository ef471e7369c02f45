/*
 * Formats dates and times with the short patterns of the held culture, treating DateTime.MinValue
 * as no value and returning null for it.
 */
using System;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class DateTimeFormatter : LocaleContainer, IDateTimeFormatter
    {
        public DateTimeFormatter(CultureInfo locale) : base(locale)
        {
        }

        public string ToShortDate(DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return null;
            }
            // Pattern and culture are both read from Locale at call time, so a changed locale
            // affects later calls.
            return dateTime.ToString(Locale.DateTimeFormat.ShortDatePattern, Locale);
        }

        public string ToShortTime(DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return null;
            }
            return dateTime.ToString(Locale.DateTimeFormat.ShortTimePattern, Locale);
        }

        public string ToShortDateTime(DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return null;
            }
            // Joins the culture's short date and short time with one space.
            return string.Format("{0} {1}", ToShortDate(dateTime), ToShortTime(dateTime));
        }
    }
}
