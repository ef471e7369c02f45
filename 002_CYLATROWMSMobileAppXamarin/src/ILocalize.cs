/*
 * A contract to read the current culture and switch the app locale.
 */
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
