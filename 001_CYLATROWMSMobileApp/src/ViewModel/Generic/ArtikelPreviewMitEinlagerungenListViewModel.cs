/*
 * Shows the results of an IEingelagerteArtikelServiceRequest as a list of
 * EingelagerterArtikelViewModel rows. When the request reports that Einlagerungen were appended,
 * it refreshes the last row. The constructor subscribes to OnDidAppendEinlagerungsInfos, and
 * Dispose(true) unsubscribes, so the request stops calling into a disposed list.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <inheritdoc />
    public class ArtikelPreviewMitEinlagerungenListViewModel<TServiceListRequestType> :
        ServiceListRequestListViewModel<ArtikelMitEinlagerungen, EingelagerterArtikelViewModel>
        where TServiceListRequestType : class, IEingelagerteArtikelServiceRequest
    {
        /// <inheritdoc />
        public ArtikelPreviewMitEinlagerungenListViewModel(
            IBaseViewModelParams parameters,
            TServiceListRequestType serviceListRequest)
            : base(parameters, serviceListRequest)
        {
            ServiceListRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
            // The handler ignores its argument and always refreshes the last row, so it assumes
            // the appended data belongs to that row.
            ServiceListRequest.OnDidAppendEinlagerungsInfos += ServiceListRequest_OnDidAppendEinlagerungen;
        }

        public TServiceListRequestType ServiceListRequest { get; }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ServiceListRequest.OnDidAppendEinlagerungsInfos -= ServiceListRequest_OnDidAppendEinlagerungen;
            }

            base.Dispose(disposing);
        }

        private void ServiceListRequest_OnDidAppendEinlagerungen(ArtikelMitEinlagerungen artikelMitEinlagerungen)
        {
            // Last() throws InvalidOperationException on an empty Items, so the event has to
            // arrive after at least one row exists.
            EingelagerterArtikelViewModel lastItem = Items.Last();
            // The row's content is refreshed first and its title text afterwards.
            lastItem.UpdateItems();
            lastItem.SetTitleText();
        }
    }
}
