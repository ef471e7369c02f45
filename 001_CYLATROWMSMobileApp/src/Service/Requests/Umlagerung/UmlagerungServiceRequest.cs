/*
 * Transfers a collected goods booking from a source place to a target place through Umlagerung and
 * returns an EinlagerungResult.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class UmlagerungServiceRequest : ServiceObjectRequest<EinlagerungResult>, IUmlagerungServiceRequest
    {
        public UmlagerungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public SammelWarenBuchung SammelWarenBuchung { get; set; }

        public int QuellplatzKey { get; set; }

        public int ZielplatzKey { get; set; }

        protected override Task<EinlagerungResult> FetchObject() => 
            ServiceProvider.GetInstanceOrNull<IWarenBuchungService>()?.Umlagerung(CancellationTokenSource.Token, QuellplatzKey, ZielplatzKey, SammelWarenBuchung);

        /// <summary>
        /// Only content that exists and has a WarenLagerPlatzKey above zero passes. Null content
        /// makes the lifted comparison false, key 0 gives false, and key 12 gives true.
        /// </summary>
        protected override bool IsForbiddenContentResultValid(EinlagerungResult content) => content?.WarenLagerPlatzKey > 0;
    }
}
