/*
 * A popup page that lists manually triggerable workflows grouped by object type and runs the one
 * the user selects. AddViewModel builds one flat collection in which each object type gets a
 * header entry followed by its workflow entries. Selecting a workflow entry resolves the current
 * object's key through the GetCurrentObjekt callback from the opening page and starts the execute
 * request. Success or failure closes the popup and broadcasts a message. The request's handlers
 * are attached in the constructor and detached only in Dispose.
 */
using System;
using System.Linq;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class DisplayWorkflowsPage : PageViewModel
    {
        private readonly IExecuteWorkflowServiceRequest executeWorkflowServiceRequest;
        /// <summary>
        /// The backing field for SelectedWorkflowViewModel; it can hold either header or workflow
        /// entries.
        /// </summary>
        private PreviewModel<DispatcherEventInfo> selectedWorkflowViewModel;

        public DisplayWorkflowsPage(IPageViewModelParams parameters, IExecuteWorkflowServiceRequest executeWorkflowServiceRequest) : base(parameters)
        {
            this.executeWorkflowServiceRequest = executeWorkflowServiceRequest ?? throw new ArgumentNullException(nameof(executeWorkflowServiceRequest));
            Title = LocalizationProvider.Localize("Workflow_Manuell_Title");
            CancelButtonText = LocalizationProvider.Localize("Workflow_Manuell_Cancel");

            SubmitCancelButton = CreateCommand(Cancel, "SubmitCancelButton");

            this.executeWorkflowServiceRequest.OnSucceeded += ExecuteWorkflowServiceRequestOnOnSucceeded;
            this.executeWorkflowServiceRequest.OnThrewException += ExecuteWorkflowServiceRequestOnOnThrewException;

            WorkflowViewModel = new ObservableCollection<PreviewModel<DispatcherEventInfo>>();
        }

        public string CancelButtonText { get; }

        public RelayCommand SubmitCancelButton { get; }

        public ObservableCollection<PreviewModel<DispatcherEventInfo>> WorkflowViewModel { get; }

        public PreviewModel<DispatcherEventInfo> SelectedWorkflowViewModel
        {
            get => selectedWorkflowViewModel;
            set
            {
                // Set runs first so bindings see the new selection; only WorkflowViewModel entries
                // start execution, so tapping a header does nothing more.
                Set(ref selectedWorkflowViewModel, value);
                if (selectedWorkflowViewModel is WorkflowViewModel workflowViewModel)
                {
                    var workflowEvent = workflowViewModel.DefinedModel;
                    int workflowId = workflowEvent.Id;
                    // Without a callback, or when it returns null, object key 0 is used.
                    int keyObjekt = GetCurrentObjekt?.Invoke(workflowEvent.ObjectId)?.Key ?? 0;
                    ExecuteWorkflowEvent(workflowId, keyObjekt, workflowEvent.ObjectId);
                }
            }
        }

        public Func<WorkflowObjectId, KeyObject> GetCurrentObjekt { get; set; }

        public void AddViewModel(ObservableCollection<DispatcherEventInfo> workflowList)
        {
            foreach (var workflow in workflowList)
            {
                // Because headers are always added before their workflows, the first entry with a
                // given ObjectId is the header, so each type gets exactly one.
                var workflowHeader = WorkflowViewModel.FirstOrDefault(w => w.DefinedModel.ObjectId == workflow.ObjectId) ??
                    CreateViewModel<WorkflowHeaderViewModel>(workflow);

                if (!WorkflowViewModel.Contains(workflowHeader))
                {
                    WorkflowViewModel.Add(workflowHeader);
                }

                var index = WorkflowViewModel.IndexOf(workflowHeader);
                var workflowViewModel = CreateViewModel<WorkflowViewModel>(workflow);

                // Inserting directly after the header reverses order within a group: workflows A
                // then B give header, B, A.
                WorkflowViewModel.Insert(index + 1, workflowViewModel);
            }
        }


        /// <summary>
        /// Detaching here releases the request's references to this page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            executeWorkflowServiceRequest.OnSucceeded -= ExecuteWorkflowServiceRequestOnOnSucceeded;
            executeWorkflowServiceRequest.OnThrewException -= ExecuteWorkflowServiceRequestOnOnThrewException;

            base.Dispose(disposing);
        }

        private void ExecuteWorkflowServiceRequestOnOnThrewException(Exception exception)
        {
            // The popup is closed on every outcome before any message is shown.
            PopupNavigationService.ClosePopup();

            // This is an exact type check; subclasses of NotFoundException go to the general
            // handler.
            if (exception.GetType() == typeof(NotFoundException))
            {
                var text = LocalizationProvider.Localize("Workflow_Manuell_Error");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);

                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        private void ExecuteWorkflowServiceRequestOnOnSucceeded()
        {
            PopupNavigationService.ClosePopup();

            var text = LocalizationProvider.Localize("Workflow_Manuell_Success");
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text);
        }
        private void ExecuteWorkflowEvent(int eventInfoId, int objektKey, WorkflowObjectId workflowObjectIds)
        {
            // The event key pairs the workflow id with the object key, which is 0 when none was
            // resolved.
            var eventKey = new WorkflowEventKey(eventInfoId, objektKey);

            executeWorkflowServiceRequest.WorkflowObjectKey = workflowObjectIds;
            executeWorkflowServiceRequest.EventKey = eventKey;
            // Refresh starts the request, and its outcome arrives through the handlers attached in
            // the constructor.
            executeWorkflowServiceRequest.Refresh();
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }
    }
}
