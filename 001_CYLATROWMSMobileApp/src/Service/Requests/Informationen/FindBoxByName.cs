/*
 * Looks up a box by name through IBoxPlatzService.FindBoxByName, using the name exactly as the
 * BoxName setter stored it.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class FindBoxByName : ServiceObjectRequest<BoxPlatz>, IFindBoxByName
    {
        private string boxName;

        public FindBoxByName(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string BoxName
        {
            get => boxName;
            // Trims surrounding whitespace, so a scanned " B-12 " is sent as "B-12"; null stays
            // null because of ?.
            set => boxName = value?.Trim();
        }
        
        protected override Task<BoxPlatz> FetchObject()
        {
            return ServiceProvider.GetInstance<IBoxPlatzService>().FindBoxByName(
                CancellationTokenSource.Token, BoxName);
        }
    }
}
