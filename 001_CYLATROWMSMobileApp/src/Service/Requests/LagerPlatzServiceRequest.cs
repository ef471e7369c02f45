/*
 * Fetches one WarenLagerPlatz by name through ILagerPlatzService.FindLagerPlatz, passing
 * CheckActive along; the result lands in Result via ServiceObjectRequest.FetchData.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class LagerPlatzServiceRequest : ServiceObjectRequest<WarenLagerPlatz>, ILagerPlatzServiceRequest
    {
        private string name;

        /// <inheritdoc />
        public bool CheckActive { get; set; } = true;

        public LagerPlatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public string Name
        {
            get => name;
            // Trimmed on assignment; null stays null. Unlike ImageServiceRequest.Artikel, changing
            // it neither resets the request nor cancels a running fetch.
            set => name = value?.Trim();
        }

        protected override Task<WarenLagerPlatz> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()?.FindLagerPlatz(CancellationTokenSource.Token, Name, CheckActive);
        }
    }
}
