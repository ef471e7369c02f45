/*
 * Common base for name-based requests that fetch one WarenLagerPlatzWithMenge; subclasses
 * implement FetchObject and read Name.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public abstract class GetLagerPlatzWithMengeServiceRequest : ServiceObjectRequest<WarenLagerPlatzWithMenge>, ILagerPlatzWithMengeServiceRequest
    {
        private string name;

        protected GetLagerPlatzWithMengeServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public string Name
        {
            get => name;
            // Stored trimmed, so " A-01 " becomes "A-01"; null stays null.
            set => name = value?.Trim();
        }
    }
}
