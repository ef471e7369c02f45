/*
 * Loads all WarenLagerBereich entries from the fixed URL warenlagerbereich through the base
 * GET-and-map helper, which returns null rather than an empty list when the server reply is null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenLagerBereichService : RestClientService, IWarenLagerBereichService
    {
        public WarenLagerBereichService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<WarenLagerBereich>> GetAllLagerBereiche(CancellationToken cancellationToken)
        {
            var url = "warenlagerbereich";
            return GetList<WarenLagerBereich, MobileWarenLagerBereichDto>(cancellationToken, url);
        }
    }
}
