/*
 * Collects paged lists of entries that each carry a MhdChargen list, and counts and appends them
 * by batch entry rather than by item. When a new page starts with the same Key as the last entry
 * already in ResultList, its batches are merged into that entry and OnDidAppendMhdChargen fires.
 * Counting and appending both run under LockObject.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public abstract class
        ArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen> : ServiceListRequest<
            TArtikelAufPlatzMitMhdChargen>,
        IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen>
        where TArtikelAufPlatzMitMhdChargen : ArtikelAufPlatzMitMhdChargen
    {
        /// <inheritdoc />
        protected ArtikelAufPlatzMitMhdChargenServiceListRequest(IServiceProvider serviceProvider) : base(
            serviceProvider)
        {
        }

        /// <inheritdoc />
        protected override int GetListCount(List<TArtikelAufPlatzMitMhdChargen> list)
        {
            lock (LockObject)
            {
                // A page's size is the total of its MhdChargen counts, so two entries holding 3
                // and 2 batches give 5, not 2.
                return list.Sum(a => a.MhdChargen.Count);
            }
        }

        /// <inheritdoc />
        protected override void AppendListToResult(List<TArtikelAufPlatzMitMhdChargen> list)
        {
            lock (LockObject)
            {
                // With an empty ResultList or an empty page there is nothing to pair, so the base
                // append handles it.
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

                var lastInResultList = ResultList.Last();
                var firstInList = list.First();

                // Only the first new item is compared with the last existing one. For example, if
                // the result ends with Key 7 holding A and B, and the page brings Key 7 with C and
                // then Key 8, C joins the existing Key 7 entry and Key 8 is added.
                if (lastInResultList.Key != firstInList.Key)
                {
                    base.AppendListToResult(list);
                    return;
                }

                lastInResultList.AddMhdChargen(firstInList.MhdChargen);
                // Handlers receive the incoming item, not the existing entry that now holds its
                // batches.
                OnDidAppendMhdChargen?.Invoke(firstInList);

                // A copy is used so that the caller's list stays unchanged while its first entry
                // is dropped.
                var remainingArtikelAufPlatzList = new List<TArtikelAufPlatzMitMhdChargen>(list);
                remainingArtikelAufPlatzList.Remove(firstInList);
                ResultList.AddRange(remainingArtikelAufPlatzList, NotifyCollectionChangedAction.Add);
            }
        }

        /// <inheritdoc />
        public event Action<TArtikelAufPlatzMitMhdChargen> OnDidAppendMhdChargen;
    }
}
