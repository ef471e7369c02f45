/*
 * Adds paging to IServiceRequest: Offset, Limit and Append load further items, with flags and an
 * event reporting the appending state. The generic form keeps its results in an
 * ObservableRangeCollection and adds a settable SelectedItem.
 */
using CYLATRO.WMS.MobileApp.Model;
using System;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IServiceListRequest : IServiceRequest
    {
        event Action<bool> OnIsAppendingChanged;

        bool IsAppendEnabled { get; }
        bool AreThereMoreItemsToAppend { get; }
        int Offset { get; }
        int Limit { get; }
        bool CanAppendBeExecuted { get; }
        bool IsAppending { get; }

        Task Append();
    }

    public interface IServiceListRequest<T> : IServiceListRequest
    {
        ObservableRangeCollection<T> ResultList { get; }
        T SelectedItem { get; set; }
    }
}
