/*
 * Lists suppliers from a service request and keeps a placeholder "no supplier" entry with key 0 at
 * the head of the filtered list. The placeholder is re-inserted after every item change and after
 * a not-found failure, which first empties the list, so the choice stays available when the search
 * finds nothing.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class LieferantenServiceListRequestListViewModel : ServiceListRequestListViewModel<Lieferant, LieferantViewModel, ILieferantenServiceRequest>
    {
        private readonly ILieferantenServiceRequest lieferantenServiceRequest;

        public LieferantenServiceListRequestListViewModel(IBaseViewModelParams parameters, ILieferantenServiceRequest serviceListRequest) : base(parameters, serviceListRequest)
        {
            lieferantenServiceRequest = serviceListRequest;
            // Subscribed for the object's lifetime; the finalizer removes the handler.
            lieferantenServiceRequest.OnThrewException += ServiceListRequest_OnThrewException;
        }

        ~LieferantenServiceListRequestListViewModel()
        {
            lieferantenServiceRequest.OnThrewException -= ServiceListRequest_OnThrewException;
        }

        protected override void OnItemsChanged()
        {
            base.OnItemsChanged();
            AddDefaultLieferant();
        }

        private void AddDefaultLieferant()
        {
            var firstItem = FilteredItems.FirstOrDefault();
            // On an empty list firstItem is null, so null != 0 is true and the placeholder is
            // inserted; a list already headed by key 0 is left alone, which prevents a second
            // placeholder.
            if (firstItem?.Lieferant.Key != 0)
            { 
                FilteredItems.Insert(0, CreateViewModel<LieferantViewModel>(new Lieferant
                {
                    Key = 0,
                    Firma = "Kein Lieferant"
                }));
            }
        }

        private void ServiceListRequest_OnThrewException(Exception obj)
        {
            // Exact type match: only NotFoundException itself clears the list, not a subclass; any
            // other exception is ignored by this handler.
            if (obj.GetType() == typeof(NotFoundException))
            {
                FilteredItems.Clear();
                AddDefaultLieferant();
            }
        }
    }
}
