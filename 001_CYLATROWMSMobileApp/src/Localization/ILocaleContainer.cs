/*
 * Base of every localization interface here; holds a settable CultureInfo named Locale.
 */
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface ILocaleContainer
    {
        CultureInfo Locale { get; set; }
    }
}
