/*
 * Declares one cancellable call that lists all WarenLagerBereich entries, with no filter or
 * paging.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IWarenLagerBereichService
    {
        Task<List<WarenLagerBereich>> GetAllLagerBereiche(CancellationToken cancellationToken);
    }
}
