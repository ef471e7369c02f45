/*
 * Starts batch picking from one entered string, which holds either a picklist number or an order
 * number, through the picklist service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class StartPicklisteServiceRequest : ServiceObjectRequest<PickDaten>, IStartPicklisteServiceRequest
    {
        private string picklisteOrBestellNr;

        public StartPicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string PicklisteOrBestellNr
        {
            get => picklisteOrBestellNr;
            // Trimming makes surrounding blanks irrelevant. A null value throws. Unlike
            // GetKommissionierwagenServiceRequest, this setter does not call ParameterChanged.
            set => picklisteOrBestellNr = value.Trim();
        }

        /// <summary>
        /// The same trimmed string goes to StartSammelkommmissionierung whichever kind of number it
        /// holds.
        /// </summary>
        protected override Task<PickDaten> FetchObject() => ServiceProvider.GetInstanceOrNull<IPicklisteService>()
                ?.StartSammelkommmissionierung(CancellationTokenSource.Token, PicklisteOrBestellNr);
    }
}
