/*
 * Formats DateTime chart labels with the given pattern. If a label is set, it is used as a
 * composite format string with the date at {0}.
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class DateLabelFormatter : LabelFormatterBase<DateTime>
    {
        private readonly string pattern;
        private readonly string label;
        public DateLabelFormatter(string pattern, string label)
        {
            this.pattern = pattern;
            this.label = label;
        }
        public override string FormatTypedValue(DateTime value)
        {
            string formatted = value.ToString(pattern);
            // For example, with pattern "dd.MM" and label "Tag {0}", 5 March gives "Tag 05.03". A
            // null or empty label returns just "05.03".
            if (String.IsNullOrEmpty(label))
                return formatted;
            return String.Format(label, formatted);
        }
    }
}
