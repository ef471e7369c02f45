using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Represents a ServiceRequest with a data type.
    /// </summary>
    public class ServiceObjectRequest<T> : ServiceRequest, IServiceObjectRequest<T>
    {
        private T result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceObjectRequest{T}"/> class.
        /// </summary>
        public ServiceObjectRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #region IServiceObjectRequest<T>

        /// <summary>
        /// Gets or sets the Result.
        /// </summary>
        public T Result
        {
            get
            {
                lock (LockObject)
                {
                    return result;
                }
            }
            set
            {
                lock (LockObject)
                {
                    Set(ref result, value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Fetches the data on servers side.
        /// </summary>
        protected override async Task FetchData()
        {
            // A null task from FetchObject throws, and the exception is reported through
            // HandleRefreshException.
            var cts = CancellationTokenSource;
            var fetched = await FetchObject();
            lock (LockObject)
            {
                // A run cancelled while fetching leaves the result to the newer run or the reset.
                if (!cts.IsCancellationRequested)
                {
                    Result = fetched;
                }
            }
        }

        #region ServiceRequest Implementation

        /// <summary>
        /// Fetches an object.
        /// </summary>
        /// <returns>The fetched object.</returns>
        protected virtual Task<T> FetchObject()
        {
            return null;
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        protected override void ClearResult()
        {
            lock (LockObject)
            {
                // Result is cleared on reset and on a failed refresh.
                Result = default(T);
            }
        }

        /// <summary>
        /// A forbidden response that carries a payload of type T is reported as a warning: the
        /// exception event first, then the result is kept and success is raised.
        /// </summary>
        protected override void HandleRefreshException(Exception e)
        {
            if (e is ForbiddenContentException forbiddenContentException &&
                forbiddenContentException.Content is T content)
            {
                if (IsForbiddenContentResultValid(content))
                {
                    IsRefreshing = false;
                    InvokeExceptionEvent(e);
                    Result = content;
                    InvokeSuccessEvent();
                    return;
                }            
            }

            base.HandleRefreshException(e);
        }

        /// <summary>
        /// Subclasses can reject the payload, which leads to the normal error path that clears the
        /// result.
        /// </summary>
        protected virtual bool IsForbiddenContentResultValid(T content)
        {
            return true;
        }

        #endregion

        
    }
}
