/*
 * Pages through the articles already stored for one Bestellung; counting by EinlagerungInfos and
 * merging split articles come from EingelagerteArtikelServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EingelagerteArtikelDerBestellungServiceRequest : EingelagerteArtikelServiceRequest,
        IEingelagerteArtikelDerBestellungServiceRequest
    {
        private int bestellungId;

        public EingelagerteArtikelDerBestellungServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            IsAppendEnabled = true;
            // Limit 5 is compared with the summed EinlagerungInfos of a page, not the article
            // count, so two articles with 3 and 2 infos make a full page.
            Limit = 5;
        }

        public int BestellungId
        {
            get => bestellungId;
            set
            {
                if (Set(ref bestellungId, value))
                {
                    // Changing the order id cancels and clears through Reset.
                    ParameterChanged();
                }
            }
        }

        protected override Task<List<ArtikelMitEinlagerungen>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                ?.GetInstanceOrNull<IArtikelService>()
                ?.FindAllWarehousedArtikelFromBestellung(CancellationTokenSource.Token, BestellungId, offset, limit);
        }
    }
}
