/*
 * Loads one Inventur by its id from IInventurService.GetInventurById.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class GetInventurServiceRequest : ServiceObjectRequest<Model.Inventur.Inventur>, IGetInventurServiceRequest
    {
        private int inventurId;

        public GetInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int InventurId
        {
            get => inventurId;
            // Every assignment, even of an unchanged value, stores the id first and then calls
            // ParameterChanged, so the new id is already in place when ParameterChanged runs.
            set
            {
                inventurId = value;
                ParameterChanged();
            }
        }

        protected override Task<Model.Inventur.Inventur> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.GetInventurById(CancellationTokenSource.Token, InventurId);
        }
    }
}
