/*
 * Holds what the info pages share: three service requests, required in the constructor so a null
 * one fails with ArgumentNullException, and four selection callbacks. The callbacks are plain
 * settable Action properties, so assigning replaces an earlier handler while += combines;
 * InfoController attaches its navigation and popup methods to them and removes them again.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    public class InfoDomain : DomainModel, IInfoDomain
    {
        public InfoDomain(
            IChangeVorgabeplatzServiceRequest changeVorgabeplatzServiceRequest,
            IDeleteVorgabeplatzServiceRequest deleteVorgabeplatzServiceRequest, IChangeArtikelDetails changeArtikelDetailServiceRequest)
        {
            ChangeVorgabeplatzServiceRequest = changeVorgabeplatzServiceRequest ?? throw new ArgumentNullException(nameof(changeVorgabeplatzServiceRequest));
            DeleteVorgabeplatzServiceRequest = deleteVorgabeplatzServiceRequest ?? throw new ArgumentNullException(nameof(deleteVorgabeplatzServiceRequest));
            ChangeArtikelDetailServiceRequest = changeArtikelDetailServiceRequest ?? throw new ArgumentNullException(nameof(changeArtikelDetailServiceRequest));
        }

        public IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest { get; }
        public IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest { get; }
        public IChangeArtikelDetails ChangeArtikelDetailServiceRequest { get; }



        /// <summary>
        /// Null until a handler is attached, so invoking it needs a null check.
        /// </summary>
        public Action<Artikel> OnArtikelSelected { get; set; }

        public Action<BoxPlatz> OnBoxSelected { get; set; }

        public Action<WarenLagerPlatz> OnLagerplatzSelected { get; set; }

        public Action<ArtikelDetail> OnArtikelDetailSelected { get; set; }


    }
}
