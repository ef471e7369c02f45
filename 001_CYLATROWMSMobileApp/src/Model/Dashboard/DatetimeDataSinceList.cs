/*
 * Holds a list of dated item counts and a separate total item count.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class DatetimeDataSinceList
    {
        public List<DatetimeDataSince> DatetimeData { get; set; }

        public int NumberOfItems { get; set; }
    }
}
