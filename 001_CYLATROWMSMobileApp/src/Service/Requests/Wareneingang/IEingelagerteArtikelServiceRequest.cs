/*
 * List request for ArtikelMitEinlagerungen that also raises OnDidAppendEinlagerungsInfos, handing
 * one item to subscribers; both derived interfaces only add an id.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

using System;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelServiceRequest : IServiceListRequest<ArtikelMitEinlagerungen>
    {
        event Action<ArtikelMitEinlagerungen> OnDidAppendEinlagerungsInfos;
    }
}
