/*
 * Parses a string into a DateTime? that callers must null-check.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface IDateTimeParser : ILocaleContainer
    {
        DateTime? ParseDateString(string input);
    }
}
