/*
 * Books an Einlagerung onto the place LagerPlatzKey through IWarenBuchungService and keeps the
 * returned EinlagerungResult as Result.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EinlagerungServiceRequest : ServiceObjectRequest<EinlagerungResult>, IEinlagerungServiceRequest
    {
        public EinlagerungServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Both properties are read when Refresh runs; changing them does not reset the request.
        /// </summary>
        public Einlagerung Einlagerung { get; set; }

        public int LagerPlatzKey { get; set; }

        protected override Task<EinlagerungResult> FetchObject()
        {
            return ServiceProvider
                .GetInstanceOrNull<IWarenBuchungService>()
                ?.Einlagerung(CancellationTokenSource.Token, LagerPlatzKey, Einlagerung);
        }

        protected override bool IsForbiddenContentResultValid(EinlagerungResult content)
        {
            // A forbidden-content result is kept as Result only with a positive place key; a null
            // result compares as false.
            return content?.WarenLagerPlatzKey > 0;
        }
    }
}
