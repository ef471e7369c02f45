/*
 * Extends IPickDomain with four service-request properties, a settable Kommissionierwagen and
 * box-place operations, so one implementing object carries both the request objects and the box
 * methods.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    public interface IRollendeKommissionierung : IPickDomain
    {
        IPickArtikelServiceRequest PickArtikelServiceRequest { get; }
        IStartPicklisteServiceRequest StartPicklisteServiceRequest { get; }
        IBoxenTauschenServiceRequest BoxenTauschenServiceRequest { get; }
        IBoxenUmpackenServiceRequest BoxenUmpackenServiceRequest { get; }

        Kommissionierwagen Kommissionierwagen { get; set; }

        void SelectBoxFinished(int boxPlatzKey);
        void BoxenRequested();
        /// <summary>
        /// FindBoxPlatz takes a string box-place id, while SelectBoxFinished takes an int key, so
        /// callers must hold the matching form of identifier.
        /// </summary>
        BoxPlatz FindBoxPlatz(string boxPlatzId);
        void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox);
        void BoxenUmpacken();
    }
}
