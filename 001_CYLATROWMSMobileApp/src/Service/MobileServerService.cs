/*
 * Checks whether a mobile server URL answers by delegating to the REST client's IP test. The
 * special URL "Fake" skips the network and yields a server object carrying that URL and the app's
 * technical version. That version is null if no application info is registered.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Model;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service
{
    public class MobileServerService : RestClientService, IMobileServerService
    {
        public MobileServerService(IServiceProvider serviceProvider)
            :base(serviceProvider)
        {
        }

        public Task<MobileServer> TestUrl(CancellationToken cancellationToken, string url)
        {
            if (url == "Fake")
            {
                
                return Task.Run(() => new MobileServer{Url = url, Version = ServiceProvider.GetInstanceOrNull<IApplicationInfo>()?.GetTechnicalVersion() }, cancellationToken);
            }

            return this.RestClient.TestIp(cancellationToken, url);
        }
    }
}
