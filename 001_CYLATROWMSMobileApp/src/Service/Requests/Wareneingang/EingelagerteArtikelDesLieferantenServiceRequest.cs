/*
 * Same paging as the Bestellung variant, but lists articles stored from the open orders of one
 * Lieferant, chosen by LieferantId.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EingelagerteArtikelDesLieferantenServiceRequest : EingelagerteArtikelServiceRequest,
        IEingelagerteArtikelDesLieferantenServiceRequest
    {
        private int lieferantId;

        public EingelagerteArtikelDesLieferantenServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            IsAppendEnabled = true;
            // Offset and Limit count EinlagerungInfos, so with Limit 5 a second Append starts at
            // offset 10 only if the first appended page held at least 5 infos.
            Limit = 5;
        }

        public int LieferantId
        {
            get => lieferantId;
            set
            {
                if (Set(ref lieferantId, value))
                {
                    // A changed id cancels and clears through Reset.
                    ParameterChanged();
                }
            }
        }

        protected override Task<List<ArtikelMitEinlagerungen>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                ?.GetInstanceOrNull<IArtikelService>()
                ?.FindAllWarehousedArtikelFromOpenBestellungenByLieferanten(CancellationTokenSource.Token, LieferantId,
                    offset, limit);
        }
    }
}
