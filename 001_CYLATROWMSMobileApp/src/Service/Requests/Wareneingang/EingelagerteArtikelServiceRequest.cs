/*
 * List request base for articles with their Einlagerung infos where a page boundary can split one
 * article: pages are measured in infos, and a page that continues the last listed article is
 * merged into it instead of adding a second entry.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EingelagerteArtikelServiceRequest : ServiceListRequest<ArtikelMitEinlagerungen>,
        IEingelagerteArtikelServiceRequest
    {
        public EingelagerteArtikelServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Raised with the incoming entry after its infos were merged, on the appending thread
        /// inside LockObject; that entry itself is not added to ResultList.
        /// </summary>
        public event Action<ArtikelMitEinlagerungen> OnDidAppendEinlagerungsInfos;

        protected override int GetListCount(List<ArtikelMitEinlagerungen> list)
        {
            return list.Sum(a => a.EinlagerungInfos.Count);
        }

        protected override void AppendListToResult(List<ArtikelMitEinlagerungen> list)
        {
            lock (LockObject)
            {
                if (ResultList == null || ResultList.Count == 0)
                {
                    base.AppendListToResult(list);
                    return;
                }

                if (list == null || list.Count == 0)
                {
                    base.AppendListToResult(list);

                    return;
                }

                var last = ResultList.Last();
                var first = list.First();

                if (last.Key != first.Key)
                {
                    base.AppendListToResult(list);
                    return;
                }

                // Example: the list ends with article K holding 3 infos and the page starts with K
                // carrying 2 more; K then holds 5, and only the remaining page entries are added.
                last.AddEinlagerungsInfos(first.EinlagerungInfos);

                OnDidAppendEinlagerungsInfos?.Invoke(first);

                var newList = new List<ArtikelMitEinlagerungen>(list);
                newList.Remove(first);
                ResultList.AddRange(newList, NotifyCollectionChangedAction.Add);
            }
        }
    }
}
