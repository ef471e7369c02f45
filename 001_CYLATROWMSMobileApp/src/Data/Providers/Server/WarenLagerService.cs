/*
 * Reads warehouse data from the server: a single options object from optionen and the
 * UmlagerungsWarenLager list from warenlager, both through the base helpers that deserialize DTOs
 * and map them to models.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenLagerService : RestClientService, IWarenLagerService
    {
        public WarenLagerService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<ClientWarenLagerOptions> GetOptionen(CancellationToken cancellationToken)
        {
            var url = "optionen";
            // GetObject yields null when the reply or its deserialized DTO is null, so callers
            // receive null for missing options.
            return GetObject<ClientWarenLagerOptions, MobileClientWarenLagerOptionsDto>(cancellationToken, url);
        }

        public Task<List<UmlagerungsWarenLager>> GetAllWarenLager(CancellationToken cancellationToken)
        {
            var url = "warenlager";
            return GetList<UmlagerungsWarenLager, MobileUmlagerungsWarenLagerDto>(cancellationToken, url);
        }
    }
}
