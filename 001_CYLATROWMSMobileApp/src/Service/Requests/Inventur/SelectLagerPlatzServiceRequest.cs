/*
 * Selects a storage place within an Inventur by name via IInventurService.SelectLagerPlatz and
 * returns the InventurDaten the service yields.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class SelectLagerPlatzServiceRequest : ServiceObjectRequest<InventurDaten>, ISelectLagerPlatzServiceRequest
    {
        private string lagerPlatzName;

        public SelectLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int InventurId { get; set; }
        
        public string LagerPlatzName
        {
            get => lagerPlatzName;
            // Trims the scanned name, so "L01 " becomes "L01"; null passes through as null because
            // of ?.
            set => lagerPlatzName = value?.Trim();
        }

        protected override Task<InventurDaten> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.SelectLagerPlatz(CancellationTokenSource.Token, InventurId, LagerPlatzName);
        }
    }
}
