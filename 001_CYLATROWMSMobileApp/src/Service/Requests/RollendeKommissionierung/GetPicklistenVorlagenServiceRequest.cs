/*
 * Fetches the list of PicklistenVorlagen from IPicklisteService.GetPicklistenVorlagen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetPicklistenVorlagenServiceRequest : ServiceListRequest<PicklistenVorlage>, IGetPicklistenVorlagenServiceRequest
    {
        public GetPicklistenVorlagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The service always receives the fixed arguments true and null. offset and limit are not
        /// forwarded, so one call returns the whole list.
        /// </summary>
        protected override Task<List<PicklistenVorlage>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IPicklisteService>()?
                .GetPicklistenVorlagen(CancellationTokenSource.Token, true, null);
        }
    }
}
