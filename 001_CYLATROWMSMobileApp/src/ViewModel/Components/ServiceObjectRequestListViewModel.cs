using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// List view model for a request that returns one object; subclasses turn its Result into
    /// items, and paging is always off.
    /// </summary>
    public abstract class ServiceObjectRequestListViewModel<TModelType, TItemViewModelType> : ServiceRequestListViewModel<TItemViewModelType> where TItemViewModelType : BaseViewModel
    {
        private readonly IServiceObjectRequest<TModelType> serviceObjectRequest;

        protected ServiceObjectRequestListViewModel(IBaseViewModelParams parameters, IServiceObjectRequest<TModelType> serviceRequest) : base(parameters, serviceRequest)
        {
            this.serviceObjectRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
        }
        
        protected override bool IsAppendCommandEnabled()
        {
            return false;
        }

        protected override void Append() { }

        protected override bool IsAppendingInternal()
        {
            return false;
        }
        
        protected override void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnServiceRequestPropertyChanged(sender, e);

            // The whole list is rebuilt from CreateItems each time Result changes, never appended.
            if (e.PropertyName.Equals(nameof(serviceObjectRequest.Result)))
            {
                this.UpdateItems();
            }
        }

        private void UpdateItems()
        {
            var viewModels = this.CreateItems();
            this.SetItems(viewModels);
        }

        /// <summary>
        /// Called on the thread that raised the property change; the result is handed to SetItems,
        /// which switches to the main thread.
        /// </summary>
        protected abstract List<TItemViewModelType> CreateItems();
    }
}
