/*
 * Formats DateTime chart labels with the culture's year-month pattern "Y", giving the month name
 * and year.
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class MonthLabelFormatter : LabelFormatterBase<DateTime>
    {
        public override string FormatTypedValue(DateTime value)
        {
            return value.ToString("Y");
        }
    }
}
