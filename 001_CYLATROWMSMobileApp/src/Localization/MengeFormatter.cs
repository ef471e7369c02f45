/*
 * Turns quantities into culture-specific text with at most four decimals, optionally paired with
 * what remains after a pick list.
 */
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class MengeFormatter : LocaleContainer, IMengeFormatter
    {
        public MengeFormatter(CultureInfo locale) : base(locale)
        {
        }

        public string FormatMenge(double menge)
        {
            // Trailing zeros are dropped: 2.5 gives 2,5 under a comma-decimal culture, and 3.00004
            // gives 3.
            return menge.ToString("0.####", Locale);
        }

        public string FormatMengeAufPlatz(double mengeAktuell, double mengeAufPickliste)
        {
            string textMengeAuf = FormatMenge(mengeAktuell);
            double mengeLeft = mengeAktuell - mengeAufPickliste;
            // True only when the pick list amount is positive: 10 and 3 give 10/7, while 10 and 0
            // give just 10.
            if (mengeLeft < mengeAktuell)
            {
                string textMengeLeft = FormatMenge(mengeLeft);
                return string.Format($"{textMengeAuf}/{textMengeLeft}");
            }
            else
            {
                return textMengeAuf;
            }
        }
    }
}
