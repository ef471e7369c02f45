/*
 * Picks a single article during batch picking by reusing the general pick article view model. It
 * passes the base class the batch picking rights for booking out a shortage and for not reserving
 * a quantity, so those actions are checked against batch picking rights.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Localization;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public class PickArtikelViewModel : Kommissionierung.PickArtikelViewModel
    {
        public PickArtikelViewModel(
            IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest) : base(
            parameters,
            sammelkommissionierung,
            mengeFormatter,
            applicationController,
            MobileRechtKey.SammelkommissionierungFehlbestandAusbuchen,
            MobileRechtKey.SammelkommissionierungMengeNichtReservieren,
            getWorkflowsServiceRequest)
        {
            // Stored under its batch picking type so that members only ISammelkommissionierung has
            // stay reachable; the base class gets the same instance.
            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));
        }

        /// <summary>
        /// Read-only and set once in the constructor.
        /// </summary>
        public ISammelkommissionierung Sammelkommissionierung { get; }
    }
}
