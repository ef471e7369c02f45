/*
 * Object request for a DatetimeDataSinceList bounded by StartDate, a non-nullable DateTime, so an
 * unset start cannot be null.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;

using System;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IServiceDatetimeDataSinceListRequest : IServiceObjectRequest<DatetimeDataSinceList>
    {
        DateTime StartDate { get; set; }
    }
}
