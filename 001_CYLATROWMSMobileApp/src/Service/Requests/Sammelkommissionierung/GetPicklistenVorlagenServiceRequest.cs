/*
 * Loads picklist templates from the picklist service, filtered by the order number the caller
 * sets.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class GetPicklistenVorlagenServiceRequest : ServiceListRequest<PicklistenVorlage>, IGetPicklistenVorlagenServiceRequest
    {
        public GetPicklistenVorlagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string BestellNummer { get; set; }

        /// <summary>
        /// BestellNummer is passed untrimmed and may be null. It goes next to a fixed false for the
        /// service's second parameter, and offset and limit are not used.
        /// </summary>
        protected override Task<List<PicklistenVorlage>> FetchList(int offset, int limit) => 
            ServiceProvider.GetInstanceOrNull<IPicklisteService>()?.GetPicklistenVorlagen(CancellationTokenSource.Token, false, BestellNummer);
    }
}
