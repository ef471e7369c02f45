/*
 * Looks up one picking cart by the text the user entered, through the storage place service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetKommissionierwagenServiceRequest : ServiceObjectRequest<Kommissionierwagen>, IGetKommissionierwagenServiceRequest
    {
        private string kommissionierwagenId;

        public GetKommissionierwagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string KommissionierwagenId
        {
            get => kommissionierwagenId;
            set
            {
                // Trimming makes " W12 " and "W12" fetch the same cart. A null value throws,
                // because Trim is called without a null check.
                kommissionierwagenId = value.Trim();
                // ParameterChanged runs on every assignment, even when the trimmed value equals
                // the old one.
                ParameterChanged();
            }
        }

        /// <summary>
        /// The trimmed string is sent to GetKommissionierwagenByName, so the service matches it as
        /// a name.
        /// </summary>
        protected override Task<Kommissionierwagen> FetchObject() => ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()
            ?.GetKommissionierwagenByName(CancellationTokenSource.Token, KommissionierwagenId);
    }
}
