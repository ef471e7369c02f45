/*
 * Pages through suppliers with open orders for a set of article numbers, using the supplier
 * service. ClearResult keeps a copy of ResultList before emptying it. When a search with more than
 * one article number fails with NotFoundException, HandleRefreshException puts that copy back. Any
 * other failure calls ClearResult instead.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class LieferantenMitOffenenBestellungenServiceRequest : ServiceListRequest<Lieferant>, ILieferantenMitOffenenBestellungenServiceRequest
    {
        private Lieferant[] resultListBeforeRequest;

        private string[] artikelNummern;

        /// <summary>
        /// IServiceProvider here is the Core interface, reached through the alias, because System
        /// declares one as well.
        /// </summary>
        public LieferantenMitOffenenBestellungenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 10;
        }

        public string[] ArtikelNummern
        {
            get => artikelNummern;
            set
            {
                if (Set(ref artikelNummern, value))
                {
                    ParameterChanged();
                }
            }
        }

        protected override void ClearResult()
        {
            lock (LockObject)
            {
                resultListBeforeRequest = new Lieferant[ResultList.Count];
                ResultList.CopyTo(resultListBeforeRequest, 0);
            }

            base.ClearResult();
        }

        protected override void HandleRefreshException(Exception e)
        {
            // The exception type is compared exactly, so subclasses of NotFoundException go to the
            // else branch. Example: with two article numbers and three suppliers shown before the
            // refresh, a NotFoundException puts those three back; with one number, the list is
            // cleared.
            if (ArtikelNummern?.Length > 1 && e.GetType() == typeof(NotFoundException))
            {
                lock (LockObject)
                {
                    ResultList.ReplaceRange(resultListBeforeRequest, true);
                }
            }
            else
            {
                // This call also replaces the snapshot with the current list before emptying it.
                ClearResult();
            }

            // IsRefreshing is reset before the exception event, so handlers already see the
            // refresh as finished.
            IsRefreshing = false;
            InvokeExceptionEvent(e);
        }


        /// <summary>
        /// ToArray hands the service a copy of the numbers and throws ArgumentNullException if
        /// ArtikelNummern was never set.
        /// </summary>
        protected override Task<List<Lieferant>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstanceOrNull<ILieferantService>()
                ?.FindLieferantMitOffenerBestellung(CancellationTokenSource.Token, offset, limit, ArtikelNummern.ToArray());
    }
}
