/*
 * Asks INachschubService.GetNachschublisteMenge for the Nachschubliste of the type in
 * NachschublisteType.
 */
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public class GetNachschublisteMengeServiceRequest : ServiceObjectRequest<Nachschubliste>,
                                                        IGetNachschublisteMengeServiceRequest
    {
        public GetNachschublisteMengeServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public MobileNachschublisteType NachschublisteType { get; set; }

        /// <summary>
        /// If NachschublisteType is never assigned, the enum's default value is sent. A null
        /// service lookup gives a null task.
        /// </summary>
        protected override Task<Nachschubliste> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<INachschubService>()?
                   .GetNachschublisteMenge(CancellationTokenSource.Token, NachschublisteType);
        }
    }
}
