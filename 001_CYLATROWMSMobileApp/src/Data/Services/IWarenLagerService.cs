/*
 * Declares two cancellable calls: reading the client's warehouse options and listing all
 * warehouses as UmlagerungsWarenLager, with no filter or paging.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IWarenLagerService
    {
        Task<ClientWarenLagerOptions> GetOptionen(CancellationToken cancellationToken);

        Task<List<UmlagerungsWarenLager>> GetAllWarenLager(CancellationToken cancellationToken);
    }
}
