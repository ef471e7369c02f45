/*
 * Every request contract shown derives from this one, directly or indirectly. Refresh is the async
 * entry point, and events report success, exceptions and changes of IsRefreshing.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IServiceRequest : INotifyPropertyChanged
    {
        event Action OnSucceeded;
        event Action<Exception> OnThrewException;
        event Action<bool> OnIsRefreshingChanged;

        bool IsRefreshing { get; }

        Task Refresh();
        void Cancel();
        void Reset();
    }
}
