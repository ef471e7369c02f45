/*
 * Pairs a date with a number of items.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class DatetimeDataSince
    {
        public DateTime Date { get; set; }
        public int NumberOfItems { get; set; }
    }
}
