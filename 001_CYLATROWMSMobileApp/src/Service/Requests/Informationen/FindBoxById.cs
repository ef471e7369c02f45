/*
 * Loads the full info of one box by its numeric id: FetchObject passes BoxId and the request's
 * cancellation token to IBoxPlatzService.FindBoxById and yields its BoxPlatzAllInfo.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class FindBoxById : ServiceObjectRequest<BoxPlatzAllInfo>, IFindBoxById
    {
        public FindBoxById(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int BoxId { get; set; }
        
        protected override Task<BoxPlatzAllInfo> FetchObject()
        {
            return ServiceProvider.GetInstance<IBoxPlatzService>().FindBoxById(
                CancellationTokenSource.Token, BoxId);
        }
    }
}
