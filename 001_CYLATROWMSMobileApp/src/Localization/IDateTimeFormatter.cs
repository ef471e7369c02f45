/*
 * Turns a DateTime into a short date, time or date-time string; Locale comes from
 * ILocaleContainer.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface IDateTimeFormatter : ILocaleContainer
    {
        string ToShortDate(DateTime dateTime);
        string ToShortTime(DateTime dateTime);
        string ToShortDateTime(DateTime dateTime);
    }
}
