/*
 * Keeps a paged, observable result list: Refresh, through ServiceRequest.Refresh and FetchData,
 * replaces the list with the first page, and Append adds following pages. Subclasses supply
 * FetchList and may change how pages are counted and appended. All state sits behind the one
 * LockObject, and CanAppendBeExecuted is recomputed whenever a paging or busy flag changes, so
 * Append runs only when the list is idle, non-empty and its last page came back full.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using NotifyCollectionChangedAction = System.Collections.Specialized.NotifyCollectionChangedAction;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Represents a ServiceRequest.
    /// </summary>
    public class ServiceListRequest<T> : ServiceRequest, IServiceListRequest<T>
    {
        #region Properties

        /// <summary>
        /// Created once and never replaced; refreshes and appends only change its contents, so
        /// bindings to ResultList keep working.
        /// </summary>
        private readonly ObservableRangeCollection<T> resultList;

        private T selectedItem;

        private bool isAppending;
        private bool areThereMoreItemsToAppend;
        private int offset;
        /// <summary>
        /// Page size; stays 0 unless a subclass sets it, and with 0 every fetched list counts as
        /// full.
        /// </summary>
        private int limit;
        private bool canAppendBeExecuted;
        private bool isAppendEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceListRequest{T}"/> class.
        /// </summary>
        public ServiceListRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            resultList = new ObservableRangeCollection<T>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the new value on the thread that changed IsAppending, while LockObject is
        /// held; unlike the ServiceRequest events it is not dispatched to the main thread.
        /// </summary>
        public event Action<bool> OnIsAppendingChanged;

        #endregion

        #region IServiceListRequest<T>

        public bool IsAppendEnabled
        {
            get
            {
                lock (LockObject)
                {
                    return isAppendEnabled;
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    // The C# lock is re-entrant on one thread, so calling
                    // UpdateCanAppendBeExecuted, which locks LockObject again, cannot deadlock
                    // here.
                    if (Set(ref isAppendEnabled, value))
                    {
                        UpdateCanAppendBeExecuted();
                    }
                }
            }
        }

        public bool AreThereMoreItemsToAppend
        {
            get
            {
                lock (LockObject)
                {
                    return areThereMoreItemsToAppend;
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    if (Set(ref areThereMoreItemsToAppend, value))
                    {
                        UpdateCanAppendBeExecuted();
                    }
                }
            }
        }

        public int Offset
        {
            get
            {
                lock (LockObject)
                {
                    return offset;
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    Set(ref offset, value);
                }
            }
        }

        public int Limit
        {
            get
            {
                lock (LockObject)
                {
                    return limit;
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    Set(ref limit, value);
                }
            }
        }

        public bool CanAppendBeExecuted
        {
            get
            {
                lock (LockObject)
                {
                    return canAppendBeExecuted;
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    Set(ref canAppendBeExecuted, value);
                }
            }
        }

        public bool IsAppending
        {
            get
            {
                lock (LockObject)
                {
                    return isAppending;
                }
            }
            set
            {
                lock (LockObject)
                {
                    if (Set(ref isAppending, value))
                    {
                        // While true, further Append calls return early through
                        // CanAppendBeExecuted.
                        UpdateCanAppendBeExecuted();

                        OnIsAppendingChanged?.Invoke(value);
                    }
                }
            }
        }

        public ObservableRangeCollection<T> ResultList
        {
            get
            {
                lock (LockObject)
                {
                    return resultList;
                }
            }
        }

        public T SelectedItem
        {
            get
            {
                lock (LockObject)
                {
                    return selectedItem;
                }
            }
            set
            {
                lock (LockObject)
                {
                    Set(ref selectedItem, value);
                }
            }
        }

        #endregion

        #region ServiceRequest

        /// <inheritdoc />
        public override Task Refresh()
        {
            // Paging starts over before the base run, and appending stays off until FetchData sees
            // a full first page.
            SelectedItem = default(T);
            Offset = 0;
            AreThereMoreItemsToAppend = false;

            return base.Refresh();
        }

        #endregion

        #region Member methods

        /// <inheritdoc/>
        public virtual async Task Append()
        {
            if (!CanAppendBeExecuted)
            {
                return;
            }

            // Cancel any existing task.
            Cancel();
            // Cancel installed a fresh token source; setting IsAppending now turns
            // CanAppendBeExecuted off so a second Append returns early.
            IsAppending = true;
            // The same source FetchList reads its token from, kept so the catch can tell whether
            // this run was cancelled.
            var cts = CancellationTokenSource;

            try
            {
                // Perform task to fetch data.
                var result = await FetchList(Offset + Limit, Limit);

                // Update the ResultList Property.
                if (result == null)
                {
                    // A null list ends paging; the run still finishes as a success below.
                    AreThereMoreItemsToAppend = false;
                }
                else
                {
                    lock (LockObject)
                    {
                        // Example with Limit 10: after Refresh Offset is 0, so Append asks for
                        // offset 10; a full page of 10 moves Offset to 10 and the next Append asks
                        // for 20, while a page of 4 moves Offset to 4 and ends paging. Offset thus
                        // trails the requested start by one page.
                        Offset += Math.Min(GetListCount(result), Limit);
                        AppendListToResult(result);

                        AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(result);
                    }
                }
            }
            catch (NotFoundException)
            {
                // No further data counts as the end of the list, not as an error.
                AreThereMoreItemsToAppend = false;
            }
            catch (OperationCanceledException e)
            {
                // This run's own source being cancelled means Cancel, Refresh or Reset took over
                // and already cleared IsAppending, so nothing is reported.
                if(cts.IsCancellationRequested)
                {
                    return;
                }

                HandleAppendException(e);
                return;
            }
            catch (Exception e)
            {
                HandleAppendException(e);
                return;
            }

            IsAppending = false;
            InvokeSuccessEvent();
        }

        public override void Cancel()
        {
            lock (LockObject)
            {
                // Clearing IsAppending first lets Append run again once the other conditions
                // allow; the base ends any refresh and swaps the token source.
                IsAppending = false;
            }
            base.Cancel();
        }

        #endregion

        #region ServiceRequest Implementation

        /// <summary>
        /// Fetches the data on servers side.
        /// </summary>
        /// <returns>The fetched data object.</returns>
        protected override async Task FetchData()
        {
            // Captured before awaiting so a Cancel or Reset during the fetch, which replaces the
            // source, can be detected afterwards.
            var cts = CancellationTokenSource;
            var result = await FetchList(Offset, Limit);
            // A null list leaves the previous contents in place, as Refresh does not clear the
            // list before fetching.
            if (result == null)
            {
                return;
            }

            lock (LockObject)
            {
                // A run cancelled while fetching leaves the list to the newer run or the reset.
                if (cts.IsCancellationRequested)
                {
                    return;
                }

                ResultList.ReplaceRange(result, true);
                // The list is filled before the base Refresh clears IsRefreshing, so the
                // recomputation that change triggers already sees the new items.
                AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(result);
            }
        }

        /// <summary>
        /// Fetches a result list.
        /// </summary>
        /// <returns>The fetched result list.</returns>
        protected virtual Task<List<T>> FetchList(int offset, int limit)
        {
            // Subclasses override this with the service call; arguments come from FetchData as
            // (Offset, Limit) or from Append as (Offset + Limit, Limit).
            return null;
        }

        /// <summary>
        /// Determines whether [there are more items to load] [the specified result].
        /// </summary>
        protected bool GetAreThereMoreItemsToAppend(List<T> list)
        {
            // With Limit 10, 10 items give true and 9 give false; an exactly full last page costs
            // one more Append that returns fewer or none.
            return GetListCount(list) >= Limit;
        }

        /// <summary>
        /// Overridable so a subclass can measure pages in other units; Append advances Offset by
        /// this count.
        /// </summary>
        protected virtual int GetListCount(List<T> list)
        {
            lock (LockObject)
            {
                return list.Count;
            }
        }

        protected virtual void AppendListToResult(List<T> list)
        {
            lock (LockObject)
            {
                ResultList.AddRange(list, NotifyCollectionChangedAction.Add);
            }
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        protected override void ClearResult()
        {
            lock (LockObject)
            {
                ResultList?.Clear();
            }
        }

        #endregion

        #region Event handling

        protected override void IsRefreshingChanged(bool value)
        {
            base.IsRefreshingChanged(value);

            UpdateCanAppendBeExecuted();
        }

        /// <summary>
        /// Every condition must hold. It runs only when IsAppendEnabled, AreThereMoreItemsToAppend,
        /// IsAppending or IsRefreshing changes, not when ResultList changes by itself.
        /// </summary>
        protected virtual void UpdateCanAppendBeExecuted()
        {
            lock (LockObject)
            {
                if (!IsAppendEnabled)
                {
                    CanAppendBeExecuted = false;
                    return;
                }

                if (IsAppending)
                {
                    CanAppendBeExecuted = false;
                    return;
                }

                if (IsRefreshing)
                {
                    CanAppendBeExecuted = false;
                    return;
                }

                if (ResultList.Count == 0)
                {
                    CanAppendBeExecuted = false;
                    return;
                }

                if (!AreThereMoreItemsToAppend)
                {
                    CanAppendBeExecuted = false;
                    return;
                }

                CanAppendBeExecuted = true;
            }
        }

        /// <summary>
        /// The list is kept, unlike after a failed refresh, and Append can be retried.
        /// </summary>
        private void HandleAppendException(Exception exception)
        {
            IsAppending = false;
            InvokeExceptionEvent(exception);
        }

        #endregion
    }
}
