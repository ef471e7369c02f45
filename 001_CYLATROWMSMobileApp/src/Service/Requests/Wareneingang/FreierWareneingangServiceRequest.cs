/*
 * Books a free goods receipt of Einlagerung onto the place LagerPlatzKey through
 * IWarenBuchungService and keeps the FreierWareneingangResult as Result.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class FreierWareneingangServiceRequest : ServiceObjectRequest<FreierWareneingangResult>, IFreierWareneingangServiceRequest
    {
        public FreierWareneingangServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public Einlagerung Einlagerung { get; set; }

        /// <inheritdoc />
        public int LagerPlatzKey { get; set; }

        protected override Task<FreierWareneingangResult> FetchObject()
        {
            return ServiceProvider
                .GetInstanceOrNull<IWarenBuchungService>()
                ?.FreierWareneingang(CancellationTokenSource.Token, LagerPlatzKey, Einlagerung);
        }

        protected override bool IsForbiddenContentResultValid(FreierWareneingangResult content)
        {
            // When the server answers with forbidden content carrying a result,
            // ServiceObjectRequest keeps it and reports both events only if its place key is
            // positive; null or 0 fall back to normal error handling.
            return content?.WarenLagerPlatzKey > 0;
        }
    }
}
