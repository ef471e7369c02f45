using System;

namespace CYLATRO.WMS.MobileApp.Utils
{
    /// <summary>
    /// Hilfsfunktionen für komplexere Prüfoperationen von Mengenobjekten
    /// </summary>
    public static class MengenUtils
    {
        /// <summary>
        /// Prüft ob eine übergebene Menge nachkommastellen hat oder nicht
        /// </summary>
        /// <param name="menge">zu prüfende Menge</param>
        /// <returns>Menge Dezimalstellen aufweist</returns>
        public static bool IsMengeDecimal(double menge)
        {
            // Funktion ist gewünscht: 100 -> False, 100.00 -> False, 100.0000001 -> True
            return (Math.Abs(menge % 1) > double.Epsilon);
        }

        /// <summary>
        /// Prüft ob eine übergebene Menge von 1 abweicht, was dazu führt, dass der Kunde eine Bestätigungsaffordance erhält oder nicht
        /// </summary>
        /// <param name="menge">zu prüfende Menge</param>
        /// <returns>Menge ungleich 1 ist</returns>
        public static bool IsMengeBestaetigungspflichtig(this double menge)
        {
            // Any quantity other than exactly 1, including 0 and negatives, needs confirmation;
            // 1.0000001 also does because Epsilon is the smallest positive double.
            return Math.Abs(menge - 1) > double.Epsilon;            

        }

        /// <summary>
        /// Prüft ob zwei Mengenobjekte gleich zueinander sind
        /// </summary>
        /// <param name="menge">erste Menge</param>
        /// <param name="value">zweite Menge</param>
        /// <returns>beide Mengen gleich sind</returns>
        public static bool IsMengeEqualTo(this double menge, double value)
        {
            // With double.Epsilon as tolerance this is effectively exact equality; 0.1 + 0.2 and
            // 0.3 are not equal.
            return Math.Abs(menge - value) < double.Epsilon;
        }
    }
}
