/*
 * Holds a date, a title and the formatter used to turn that date into text.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using System;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class DatetimeDataPreview
    {
        public DateTime Date { get; set; }
        public string Title { get; set; }
        public IDateTimeToStringFormatter DateTimeToStringFormatter { get; set; }
    }
}
