/*
 * Serves dashboard data from local sources: fixed status counts, randomly generated time series,
 * and preview lists, all handed to DelayedTask with the caller's cancellation token. The time
 * series and the parcel previews convert a step index into a date through GetDateFromInt, counting
 * back from today. Inventory figures start from the size of DataProvider.Lagerplaetze, and the
 * order previews page through DataProvider.Bestellungen. A single Random created in the
 * constructor feeds every generator, so repeated calls return different numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class DashboardService : Service, Services.IDashboardService
    {
        /// <summary>
        /// Created once and shared by all generators, so one call's random draws never repeat
        /// another call's sequence by reseeding.
        /// </summary>
        private readonly Random random;
        #region Constructor

        public DashboardService(IDataProvider dataProvider, MobileApp.Service.ISettingsData settingsData, Localization.ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
            random = new Random();
        }

        #endregion

        #region PickListen

        public Task<List<CategoryData<PicklistenStatus>>> GetPicklistenAnzahl(CancellationToken cancellationToken)
        {
            // Fixed counts per pick-list status, nine in total, independent of any stored data.
            return DelayedTask<List<CategoryData<PicklistenStatus>>>(cancellationToken, () =>
                  new List<CategoryData<PicklistenStatus>>
                  {
                      new CategoryData<PicklistenStatus>()
                      {
                          CategorieType = PicklistenStatus.Angelegt,
                          Value = 5,
                      },
                      new CategoryData<PicklistenStatus>()
                      {
                          CategorieType = PicklistenStatus.InBearbeitung,
                          Value = 2,
                      },
                      new CategoryData<PicklistenStatus>()
                      {
                          CategorieType = PicklistenStatus.Gepickt,
                          Value = 1,
                      },
                      new CategoryData<PicklistenStatus>()
                      {
                          CategorieType = PicklistenStatus.InBox,
                          Value = 1,
                      },
                  });
        }
        #endregion

        #region Pakete

        /// <summary>
        /// Produces one point per step, each with a value from 0 to 99, because the upper bound of
        /// 100 is exclusive.
        /// </summary>
        public Task<DatetimeDataList> GetPaketeAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            return GetRandDateTimeValues(cancellationToken, interval, steps, 100);
        }

        public Task<List<DatetimeDataPreview>> GetPaketeList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // An offset of 500 or more throws NotFoundException, which gives the paged list a
                // finite end. For example, start 480 with length 20 still returns 20 entries, but
                // start 500 throws.
                if (start >= 500)
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                var result = new List<DatetimeDataPreview>();
                for (int i = 0; i < length; i++)
                {
                    // random.Next(interval) picks an offset from 0 to interval-1, so each entry
                    // falls within the requested window; an interval of 0 always gives offset 0.
                    var time = GetDateFromInt(random.Next(interval), steps);

                    // The title joins the date in yyyyMMdd form with a number from 0 to 99, so two
                    // entries can get the same title.
                    result.Add(new DatetimeDataPreview
                    {
                        Title = $"AU{time:yyyyMMdd}{random.Next(100)}",
                        Date = time
                    });
                }

                CheckResult(result);
                // Hands back a new list built from result.
                return result.ToList();
            });
        }

        #endregion

        #region BoxPlatz

        public Task<List<CategoryData<BoxPlatzStatus>>> GetVersandboxenAnzahl(CancellationToken cancellationToken)
        {
            // Fixed counts per shipping-box status, 28 in total.
            return DelayedTask<List<CategoryData<BoxPlatzStatus>>>(cancellationToken, () =>
                  new List<CategoryData<BoxPlatzStatus>>
                  {
                      new CategoryData<BoxPlatzStatus>
                      {
                          CategorieType = BoxPlatzStatus.Leer,
                          Value = 20
                      },
                      new CategoryData<BoxPlatzStatus>
                      {
                          CategorieType = BoxPlatzStatus.BestellungZugewiesen,
                          Value = 5
                      },
                      new CategoryData<BoxPlatzStatus>
                      {
                          CategorieType = BoxPlatzStatus.BestellungNichtKomplett,
                          Value = 1
                      },
                      new CategoryData<BoxPlatzStatus>
                      {
                          CategorieType = BoxPlatzStatus.Gedruckt,
                          Value = 2
                      },
                  });
        }

        #endregion

        #region WarenLagerPlatz

        public Task<List<CategoryData<KommissionierwagenStatus>>> GetPickwagenAnzahl(CancellationToken cancellationToken)
        {
            // Fixed counts for only two cart statuses.
            return DelayedTask<List<CategoryData<KommissionierwagenStatus>>>(cancellationToken, () =>
                new List<CategoryData<KommissionierwagenStatus>>
                {
                    new CategoryData<KommissionierwagenStatus>
                    {
                        CategorieType = KommissionierwagenStatus.Leer,
                        Value = 1
                    },
                    new CategoryData<KommissionierwagenStatus>
                    {
                        CategorieType = KommissionierwagenStatus.InBearbeitung,
                        Value = 2
                    }
                });
        }

        #endregion

        #region Inventur
        public Task<DatetimeDataSinceList> GetInventurAnzahl(CancellationToken cancellationToken, DateTime startDate)
        {
            return DelayedTask<DatetimeDataSinceList>(cancellationToken, () =>
            {
                var result = new List<DatetimeDataSince>();

                var dataSinceList = new DatetimeDataSinceList
                {
                    NumberOfItems = DataProvider.Lagerplaetze.Count
                };

                // Counts calendar months inclusively from startDate's month to the current month.
                // A start in March with today in May gives 5 - 3 + 1 = 3. A startDate in a later
                // month gives zero or fewer, so the loop adds nothing.
                int months = ((DateTime.Today.Year * 12) + DateTime.Today.Month) - ((startDate.Year * 12) + startDate.Month) + 1;
                // Integer division: 120 storage places give a base of 10 per month.
                var timeToLastInventoryEnd = dataSinceList.NumberOfItems / 12;

                for (int i = 0; i < months; i++)
                {
                    // Draws from timeToLastInventoryEnd-10 up to timeToLastInventoryEnd+9, because
                    // Next excludes its upper bound.
                    int removeValue = random.Next(timeToLastInventoryEnd - 10, timeToLastInventoryEnd + 10);

                    // i = 0 is the current month and uses the largest multiplier (months - i), so
                    // the remaining count shrinks toward today and is clamped at 0. With 120
                    // places, a draw of 10 and months = 3, this gives 90 today, 100 one month
                    // back, and 110 two months back.
                    result.Add(new DatetimeDataSince
                    {
                        Date = DateTime.Today.AddMonths(-i),
                        NumberOfItems = Math.Max(dataSinceList.NumberOfItems - (removeValue * (months - i)), 0)
                    });
                }

                // Entries are produced newest first, so they are reordered oldest first before
                // being returned.
                dataSinceList.DatetimeData = result.OrderBy(a => a.Date).ToList();
                return dataSinceList;
            });
        }
        #endregion

        #region Auftrag
        public Task<DatetimeDataList> GetAuftragAnzahl(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            return GetRandDateTimeValues(cancellationToken, interval, steps, 100);
        }

        public Task<List<DatetimeDataPreview>> GetAuftragList(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // Pages through the stored orders by start and length, then gives each one a
                // random date within the interval. Sorting happens after paging, so only the
                // entries of the current page are ordered newest first.
                var result = DataProvider.Bestellungen
                    .Skip(start)
                    .Take(length)
                    .Select(a => new DatetimeDataPreview
                    {
                        Title = a.BestellNr,
                        Date = GetDateFromInt(random.Next(interval), steps)
                    }).OrderByDescending(d => d.Date).ToList();

                CheckResult(result);

                return result;
            });
        }

        #endregion

        #region Util

        /// <summary>
        /// maxRandValue is an exclusive upper bound for each point's value.
        /// </summary>
        private Task<DatetimeDataList> GetRandDateTimeValues(CancellationToken cancellationToken, int interval, TimeInterval steps, int maxRandValue)
        {
            return DelayedTask<DatetimeDataList>(cancellationToken, () => {
                var result = new List<DatetimeData>();
                var dataTypeList = new DatetimeDataList();

                // Index 0 maps to the current step and interval-1 to the furthest back, so the
                // series runs newest first.
                for (var i = 0; i < interval; i++)
                {
                    result.Add(new DatetimeData
                    {
                        Date = GetDateFromInt(i, steps),
                        NumberOfItems = random.Next(0, maxRandValue),
                    });
                }

                // The list total is the sum of the generated points, so it always matches the
                // series.
                dataTypeList.NumberOfItems = result.Sum(d => d.NumberOfItems);
                dataTypeList.DatetimeData = result;

                return dataTypeList;
            });
        }

        /// <summary>
        /// Converts a step index into a point in time by going back that many months, days or
        /// hours.
        /// </summary>
        private DateTime GetDateFromInt(int index, TimeInterval steps)
        {
            switch (steps)
            {
                case TimeInterval.Month:
                    return DateTime.Today.AddMonths(-index);
                // Month and Day steps count back from today's midnight, so their dates carry no
                // time of day.
                case TimeInterval.Day:
                    return DateTime.Today.AddDays(-index);
                case TimeInterval.Hour:
                    // Hour steps count back from the current moment, so each point keeps the
                    // current minutes.
                    return DateTime.Now.AddHours(-index);
                default:
                    // Any other step value returns the current moment whatever the index.
                    return DateTime.Now;
            } 
        }

        #endregion
    }
}
