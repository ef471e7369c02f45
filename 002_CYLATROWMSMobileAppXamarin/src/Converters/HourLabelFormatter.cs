/*
 * Formats DateTime chart labels as the hour followed by " Uhr", so 14:30 becomes "14 Uhr".
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class HourLabelFormatter : LabelFormatterBase<DateTime>
    {
        public override string FormatTypedValue(DateTime value)
        {
            return String.Format("{0} Uhr", value.Hour);
        }
    }
}
