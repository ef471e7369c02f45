/*
 * Extends IPickDomain with one pick request object and a nullable last pick-list key.
 */
using CYLATRO.Data.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public interface ISammelkommissionierung : IPickDomain
    {
        IPickArtikelServiceRequest PickArtikelServiceRequest { get; }

        /// <summary>
        /// Being int?, the key can be null, so callers must check it before using it as a key.
        /// </summary>
        int? LastPickedPicklistenKey { get; }
    }
}
