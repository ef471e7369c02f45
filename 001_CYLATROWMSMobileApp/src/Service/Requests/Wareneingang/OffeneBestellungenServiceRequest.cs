/*
 * Pages through open supplier orders that contain the given article numbers, using the order
 * service. Each ClearResult saves the current ResultList into resultListBeforeRequest before
 * emptying it. A refresh that fails with NotFoundException while more than one article number is
 * set restores that saved list. Every other failure calls ClearResult.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class OffeneBestellungenServiceRequest : ServiceListRequest<LieferantenBestellung>, IOffeneBestellungenServiceRequest
    {
        private LieferantenBestellung[] resultListBeforeRequest;

        private string[] artikelNummern;

        /// <summary>
        /// IServiceProvider resolves to the Core interface through the alias, since System also
        /// brings one into scope.
        /// </summary>
        public OffeneBestellungenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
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
                resultListBeforeRequest = new LieferantenBestellung[ResultList.Count];
                ResultList.CopyTo(resultListBeforeRequest, 0);
            }

            base.ClearResult();
        }

        protected override void HandleRefreshException(Exception e)
        {
            // The comparison is exact, so a subclass of NotFoundException does not restore.
            // Example: five orders were shown, two numbers are set, and NotFoundException arrives;
            // the five reappear. With a single number, the list ends empty.
            if (ArtikelNummern?.Length > 1 && e.GetType() == typeof(NotFoundException))
            {
                lock (LockObject)
                {
                    ResultList.ReplaceRange(resultListBeforeRequest, true);
                }
            }
            else
            {
                // Clearing here first overwrites the saved snapshot with whatever the list holds
                // now.
                ClearResult();
            }

            // IsRefreshing is cleared before the exception event is raised, so listeners see the
            // finished state.
            IsRefreshing = false;
            InvokeExceptionEvent(e);
        }


        /// <summary>
        /// ToArray gives the service its own copy of the numbers. A null ArtikelNummern makes it
        /// throw ArgumentNullException.
        /// </summary>
        protected override Task<List<LieferantenBestellung>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstanceOrNull<IBestellungService>()
                ?.FindOffeneBestellungen(CancellationTokenSource.Token, offset, limit, ArtikelNummern.ToArray());
    }
}
