/*
 * Fetches the PicklistenVorlage that IPicklisteService.GetPicklistenVorlagenAnzahl returns for the
 * id in PicklistenVorlageId.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetPicklistenVorlagenAnzahlServiceRequest : ServiceObjectRequest<PicklistenVorlage>,
                                                             IGetPicklistenVorlagenAnzahlServiceRequest
    {
        private int picklistenVorlageId;

        public GetPicklistenVorlagenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklistenVorlageId
        {
            get => picklistenVorlageId;
            // Each assignment stores the id before calling ParameterChanged, so anything
            // ParameterChanged starts already sees the new value. Assigning the same id again
            // still calls it.
            set
            {
                picklistenVorlageId = value;
                ParameterChanged();
            }
        }

        protected override Task<PicklistenVorlage> FetchObject()
        {
            return ServiceProvider
                  .GetInstanceOrNull<IPicklisteService>()?
                  .GetPicklistenVorlagenAnzahl(CancellationTokenSource.Token, PicklistenVorlageId);
        }
    }
}
