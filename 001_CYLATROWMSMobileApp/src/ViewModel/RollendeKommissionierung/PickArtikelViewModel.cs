/*
 * Reuses the general picking article page for rolling picking. It passes the rolling picking
 * permission keys for posting a shortfall and for not reserving quantities, and
 * WorkflowObjectId.Auftrag as the workflow object. It shows the boxes button, whose command calls
 * BoxenRequested. For order workflows it supplies the order key from the current pick list
 * position.
 */
using System;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class PickArtikelViewModel : Kommissionierung.PickArtikelViewModel
    {
        public PickArtikelViewModel(
            IPageViewModelParams parameters, 
            IRollendeKommissionierung rollendeKommissionierung, 
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest)
            : base(parameters,
                rollendeKommissionierung,
                mengeFormatter,
                applicationController,
                MobileRechtKey.RollendeKommissionierungFehlbestandAusbuchen,
                MobileRechtKey.RollendeKommissionierungMengeNichtReservieren,
                getWorkflowsServiceRequest,
                WorkflowObjectId.Auftrag)
        {
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));

            IsBoxenButtonVisible = true;
            // The command is bound to BoxenRequested on the instance given at construction.
            BoxenCommand = CreateCommand(RollendeKommissionierung.BoxenRequested);
        }

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// For Auftrag this returns AuftragKey from the current pick list position. If PickDaten,
        /// PicklistenPos or AuftragKey is null, it returns key 0. All other workflow object ids go
        /// to the base implementation.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            if (workflowObjectId == WorkflowObjectId.Auftrag)
            {
                return new KeyObject(RollendeKommissionierung.PickDaten?.PicklistenPos?.AuftragKey ?? 0);
            }
            else
            {
                return base.GetCurrentObjekt(workflowObjectId);
            }
        }
    }
}
