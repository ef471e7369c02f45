// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using System.Collections.Generic;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard
{
    /// <summary>
    /// One value of a category for the chart widgets; TCategoryEnum is the status enum counted.
    /// </summary>
    public class MobileCategoryDataDto<TCategoryEnum>
    {
        public TCategoryEnum CategorieType { get; set; }

        public double Value { get; set; }
    }

    public class MobileDatetimeDataDto
    {
        public DateTime Date { get; set; }

        public int NumberOfItems { get; set; }
    }

    public class MobileDatetimeDataListDto
    {
        public List<MobileDatetimeDataDto> DatetimeData { get; set; }

        public int NumberOfItems { get; set; }
    }

    public class MobileDatetimeDataSinceDto
    {
        public DateTime Date { get; set; }

        public int NumberOfItems { get; set; }
    }

    public class MobileDatetimeDataSinceListDto
    {
        public List<MobileDatetimeDataSinceDto> DatetimeData { get; set; }

        public int NumberOfItems { get; set; }
    }

    public class MobileDatetimeDataPreviewDto
    {
        public DateTime Date { get; set; }

        public string Title { get; set; }
    }
}
