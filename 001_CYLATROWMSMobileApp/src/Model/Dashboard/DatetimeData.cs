/*
 * Dated item counts: each DatetimeData holds a date, a count and a formatter for turning the date
 * into text, and DatetimeDataList holds a list of such entries with its own count.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class DatetimeData 
    {
        public DateTime Date { get; set; }

        public int NumberOfItems { get; set; }

        public IDateTimeToStringFormatter DateTimeToStringFormatter { get; set; }
    }

    public class DatetimeDataList 
    {
        public List<DatetimeData> DatetimeData { get; set; }

        public int NumberOfItems { get; set; }
    }
}
