using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Threading;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Represents a <see cref="IServiceRequest"/>.
    /// </summary>
    public class ServiceRequest : ObservableObject, IServiceRequest
    {
        /// <summary>
        /// Created lazily and replaced on every Cancel, so each run gets its own token.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private bool isRefreshing;

        #region Properties

        /// <summary>
        /// Shared by all state properties and by subclasses; the state is read and written from
        /// background threads.
        /// </summary>
        protected object LockObject { get; } = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceRequest"/> class.
        /// </summary>
        public ServiceRequest(IServiceProvider serviceProvider)
        {
            this.ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        #endregion

        #region Events

        /// <summary>
        /// Invoked when IServiceRequest task state changed.
        /// Is Called on MainThread.
        /// </summary>
        public event Action OnSucceeded;

        /// <summary>
        /// Invoked when IServiceRequest throws an exception.
        /// </summary>
        public event Action<Exception> OnThrewException;

        /// <summary>
        /// Invoked when IServiceRequest is refreshing.
        /// </summary>
        public event Action<bool> OnIsRefreshingChanged;

        #endregion

        #region IServiceRequest

        /// <summary>
        /// Gets or sets the CancellationTokenSource.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource
        {
            get
            {
                lock (LockObject)
                {
                    // Lazily creates the source, so the first request has a token without calling
                    // Cancel first.
                    return cancellationTokenSource ??= new CancellationTokenSource();
                }
            }
            protected set
            {
                lock (LockObject)
                {
                    cancellationTokenSource = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is refreshing.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                lock (LockObject)
                {
                    return isRefreshing;
                }
            }
            protected set
            {
                bool updated = false;
                // Only the field write is locked; the change notification runs after the lock is
                // released.
                lock (LockObject)
                {
                    updated = Set(ref isRefreshing, value);
                }

                if (updated)
                {
                    IsRefreshingChanged(value);
                }
            }
        }

        protected IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Refreshes the data on server side.
        /// </summary>
        public virtual async Task Refresh()
        {
            // Cancel all other tasks.
            Cancel();

            // We are refreshing at this point.
            IsRefreshing = true;
            // Captured after Cancel replaced the source, so only cancelling this run stops it
            // silently.
            var cts = CancellationTokenSource;

            try
            {
                // Refresh the data of the inheritor.
                await FetchData();
            }
            catch (OperationCanceledException e)
            {
                // A cancellation of this run is expected: no events are raised, and Cancel has
                // already cleared IsRefreshing.
                if (cts.IsCancellationRequested)
                {
                    return;
                }

                HandleRefreshException(e);
                return;
            }
            catch (Exception e)
            {
                HandleRefreshException(e);
                return;
            }

            lock (LockObject)
            {
                // A run cancelled while fetching neither ends a newer run nor reports success.
                if (cts.IsCancellationRequested)
                {
                    return;
                }

                IsRefreshing = false;
            }

            InvokeSuccessEvent();
        }

        /// <summary>
        /// Cancels all other requests and clears the data.
        /// </summary>
        public void Reset()
        {
            // Cancel and clear happen under one lock, so no other thread can see a cancelled
            // request that still holds old data.
            lock (LockObject)
            {
                // Cancel all other requests.
                Cancel();

                // Clear the data.
                ClearResult();
            }
        }

        /// <summary>
        /// Cancels further server requests.
        /// </summary>
        public virtual void Cancel()
        {
            lock (LockObject)
            {
                IsRefreshing = false;

                // Cancels the running fetch, then swaps in a fresh source so the next request is
                // not born cancelled.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
            }
        }

        #endregion

        /// <summary>
        /// Handles an exception coming from the server side.
        /// </summary>
        /// <param name="e">The exception to handle.</param>
        protected virtual void HandleRefreshException(Exception e)
        {
            // A failed refresh clears the old result, so stale data is not shown next to the
            // error.
            IsRefreshing = false;
            ClearResult();

            InvokeExceptionEvent(e);
        }

        /// <summary>
        /// Fetches the data from server side.
        /// </summary>
        protected virtual Task FetchData()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        protected virtual void ClearResult()
        {
        }

        #region MemberMethods

        protected void InvokeExceptionEvent(Exception e)
        {
            // Events are marshalled to the main thread; if no IMainThreadDispatcher is registered,
            // they are dropped.
            ServiceProvider.GetInstanceOrNull<IMainThreadDispatcher>()?.Invoke(() => { OnThrewException?.Invoke(e); });
        }

        protected void InvokeSuccessEvent()
        {
            ServiceProvider.GetInstanceOrNull<IMainThreadDispatcher>()?.Invoke(() => { OnSucceeded?.Invoke(); });
        }

        /// <summary>
        /// Any change of a query parameter cancels the running request and clears the results; a
        /// new Refresh must be called afterwards.
        /// </summary>
        protected void ParameterChanged()
        {
            Reset();
        }

        protected virtual void IsRefreshingChanged(bool value)
        {
            ServiceProvider.GetInstanceOrNull<IMainThreadDispatcher>()?.Invoke(() =>
            {
                OnIsRefreshingChanged?.Invoke(value);
            });
        }

        #endregion
    }
}
