/*
 * Saves the counted articles for one storage place of an Inventur and returns the resulting
 * InventurDaten.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class SaveArtikelServiceRequest : ServiceObjectRequest<InventurDaten>, ISaveArtikelServiceRequest
    {
        public SaveArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int InventurId { get; set; }

        public int LagerPlatzId { get; set; }

        public bool Done { get; set; }

        public List<ArtikelInventur> Artikel { get; set; }

        /// <summary>
        /// InventurId, LagerPlatzId, Done and the Artikel list are all read when the fetch runs and
        /// are passed as they are to IInventurService.SaveArtikelForInventurAndLagerPlatz; a null
        /// service lookup gives a null task.
        /// </summary>
        protected override Task<InventurDaten> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.SaveArtikelForInventurAndLagerPlatz(CancellationTokenSource.Token, InventurId, LagerPlatzId, Done, Artikel);
        }
    }
}
