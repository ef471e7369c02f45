/*
 * Declares the info screens' request objects for changing or deleting an article's default place
 * and for changing article details, plus selection callbacks for an article, a box, a storage
 * place or an article detail.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    public interface IInfoDomain : IDomainModel, INotifyPropertyChanged
    {
        IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest { get; }
        IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest { get; }
        IChangeArtikelDetails ChangeArtikelDetailServiceRequest { get; }
        /// <summary>
        /// These callbacks are settable Action properties, so each holds only the handler assigned
        /// last.
        /// </summary>
        Action<Artikel> OnArtikelSelected { get; set; }
        Action<BoxPlatz> OnBoxSelected { get; set; }
        Action<WarenLagerPlatz> OnLagerplatzSelected { get; set; }
        Action<ArtikelDetail> OnArtikelDetailSelected { get; set; }
    }
}
