/*
 * Starts rolling picking for the id in KommissionierwagenId via
 * IPicklisteService.StartRollendeKommissionierung and yields the PickDaten it returns.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class StartPicklisteServiceRequest : ServiceObjectRequest<PickDaten>, IStartPicklisteServiceRequest
    {
        private int kommissionierwagenId;

        public StartPicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int KommissionierwagenId
        {
            get => kommissionierwagenId;
            // Stores the id before calling ParameterChanged, so the new value is in place when it
            // runs. Every assignment calls it, even when the id is unchanged.
            set
            {
                kommissionierwagenId = value;
                ParameterChanged();
            }
        }

        protected override Task<PickDaten> FetchObject()
        {
            return ServiceProvider
              .GetInstanceOrNull<IPicklisteService>()?
              .StartRollendeKommissionierung(CancellationTokenSource.Token, KommissionierwagenId);
        }
    }
}
