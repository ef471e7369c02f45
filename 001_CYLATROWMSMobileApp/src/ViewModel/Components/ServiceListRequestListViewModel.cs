/*
 * Adapts a paged list request to the generic list view model. It listens to the request's
 * appending event and to changes of its result list, turns each result model into an item view
 * model, and passes them to SetItems either as an appended batch or as a full replacement.
 * Selection is kept on the request as a model and mapped back by finding the filtered view model
 * whose Model equals it. Append availability and the appending flag are read straight from the
 * request, and notifications are raised on the main thread. The three-parameter subclass only adds
 * a typed accessor for the same request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ServiceListRequestListViewModel<TItemModelType, TItemViewModelType> : ServiceRequestListViewModel<TItemViewModelType> where TItemViewModelType : BaseViewModel
    {
        private readonly IServiceListRequest<TItemModelType> serviceListRequest;

        public ServiceListRequestListViewModel(IBaseViewModelParams parameters, IServiceListRequest<TItemModelType> serviceListRequest) : base(parameters, serviceListRequest)
        {
            this.serviceListRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
            this.serviceListRequest.OnIsAppendingChanged += ServiceListRequest_OnIsAppendingChanged;

            // The collection listener is attached only if ResultList already exists at
            // construction, and Dispose uses the same null check when detaching.
            if (this.serviceListRequest.ResultList != null)
            {
                this.serviceListRequest.ResultList.CollectionChanged += ServiceListRequest_ResultList_CollectionChanged;
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.serviceListRequest.OnIsAppendingChanged -= ServiceListRequest_OnIsAppendingChanged;

                if (this.serviceListRequest.ResultList != null)
                {
                    this.serviceListRequest.ResultList.CollectionChanged -= ServiceListRequest_ResultList_CollectionChanged;
                }
            }

            base.Dispose(disposing);
        }
        
        protected override bool IsAppendCommandEnabled()
        {
            return this.serviceListRequest.CanAppendBeExecuted;
        }

        protected override void Append()
        {
            this.serviceListRequest.Append();
        }

        protected override bool IsAppendingInternal()
        {
            return this.serviceListRequest.IsAppending;
        }
        
        protected override void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnServiceRequestPropertyChanged(sender, e);

            // The base call handles IsRefreshing; a CanAppendBeExecuted change makes the append
            // command re-query CanExecute, so the append control follows the request.
            if (e.PropertyName.Equals(nameof(serviceListRequest.CanAppendBeExecuted)))
            {
                MainThreadDispatcher.Invoke(() => { this.AppendCommand.OnCanExecuteChanged(); });
            }
            else if (e.PropertyName.Equals(nameof(serviceListRequest.SelectedItem)))
            {
                MainThreadDispatcher.Invoke(() => { this.OnPropertyChanged(nameof(this.SelectedItem)); });
            }
        }

        protected override TItemViewModelType GetSelectedViewModel()
        {
            if (this.serviceListRequest.SelectedItem == null)
            {
                return null;
            }

            // Searches FilteredItems rather than Items, so a selected model that the current
            // filter hides yields null; the match uses the model's Equals.
            return this.FilteredItems.FirstOrDefault(vm => vm.Model != null && this.serviceListRequest.SelectedItem.Equals(vm.Model));
        }
        
        protected override void SetSelectedViewModel(TItemViewModelType value)
        {
            // A null value gives a null model and clears the request's selection; the notification
            // is raised here directly as well as when the request later reports a SelectedItem
            // change.
            this.serviceListRequest.SelectedItem = (TItemModelType) (value as BaseViewModel)?.Model;
            OnPropertyChanged(nameof(this.SelectedItem));
        }
        
        protected virtual void ServiceListRequest_ResultList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var viewModels = new List<TItemViewModelType>();

            // On Add only the entries from NewStartingIndex onward are converted and appended,
            // e.g. 20 existing plus 10 added at index 20 loops i = 20..29; any other action
            // rebuilds from index 0 and replaces all items.
            for (var i = e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add ? e.NewStartingIndex : 0; i < serviceListRequest.ResultList.Count; i++)
            {
                var model = serviceListRequest.ResultList[i];
                AddViewModelsForResultItem(model, viewModels);
            }

            SetItems(viewModels, e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }
        
        /// <summary>
        /// Adds to the list instead of returning a value, so an override can map one model to zero
        /// or several view models.
        /// </summary>
        protected virtual void AddViewModelsForResultItem(TItemModelType model, List<TItemViewModelType> viewModels)
        {
            var itemViewModel = this.CreateViewModel<TItemViewModelType>(model);
            viewModels.Add(itemViewModel);
        }
        
        /// <summary>
        /// The bool argument is ignored; IsAppending is re-read from the request when the
        /// notification is handled.
        /// </summary>
        private void ServiceListRequest_OnIsAppendingChanged(bool obj)
        {
            MainThreadDispatcher.Invoke(() => { this.OnPropertyChanged(nameof(this.IsAppending)); });
        }
    }

    public class ServiceListRequestListViewModel<TItemModelType, TItemViewModelType, TServiceListRequestType> : ServiceListRequestListViewModel<TItemModelType, TItemViewModelType>
        where TItemViewModelType : BaseViewModel
        where TServiceListRequestType : class, IServiceListRequest<TItemModelType>
    {
        public ServiceListRequestListViewModel(IBaseViewModelParams parameters, TServiceListRequestType serviceListRequest) : base(parameters, serviceListRequest)
        {
            this.ServiceListRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
        }

        public TServiceListRequestType ServiceListRequest { get; }
    }
}
