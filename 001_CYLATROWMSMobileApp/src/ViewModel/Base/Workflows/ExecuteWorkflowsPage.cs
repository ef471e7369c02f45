/*
 * A base for pages that can offer manual workflows for the objects they show. The constructor
 * taking a service request marks the page as a workflow page and sets the object types to query.
 * On appearing, it loads the available workflows, and the open command becomes available once
 * loading succeeds and the user holds the manual-workflow right. OpenWorkflows hands the loaded
 * list and the subclass's GetCurrentObjekt to a DisplayWorkflowsPage popup. The parameters-only
 * constructor gives a no-op command whose visibility property is always false.
 */
using System;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service.Requests;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public abstract class ExecuteWorkflowsPage : PageViewModel
    {
        private readonly bool isWorkflowPage;
        private bool areWorkflowsAvailable;

        /// <summary>
        /// Maps an object type to the object the page currently shows; DisplayWorkflowsPage uses
        /// its Key when executing.
        /// </summary>
        protected abstract KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId);

        protected ExecuteWorkflowsPage(IPageViewModelParams parameters, IGetWorkflowsServiceRequest getWorkflowsServiceRequest, params WorkflowObjectId[] workflowObjectIds) : base(parameters)
        {
            isWorkflowPage = true;
            GetWorkflowsServiceRequest = getWorkflowsServiceRequest ?? throw new ArgumentNullException(nameof(getWorkflowsServiceRequest));
            getWorkflowsServiceRequest.WorkflowObjectKey = workflowObjectIds;
            OpenWorkflowsCommand = CreateCommand(OpenWorkflows, IsOpenWorkflowsVisibleCommand, "OpenWorkflowsCommand");
        }

        protected ExecuteWorkflowsPage(IPageViewModelParams parameters) : base(parameters)
        {
            isWorkflowPage = false;
            OpenWorkflowsCommand = CreateCommand(() => { }, "OpenWorkflowsCommand");
        }

        public IGetWorkflowsServiceRequest GetWorkflowsServiceRequest { get; }

        /// <summary>
        /// All three must hold; UserStateViewModel and its UserState must be set whenever this is
        /// read.
        /// </summary>
        public bool IsOpenWorkflowsVisible => isWorkflowPage &&
                                              areWorkflowsAvailable &&
                                              UserStateViewModel.UserState.HasRight(MobileRechtKey.ManuelleWorkflows);

        public RelayCommand OpenWorkflowsCommand { get; set; }

        public void OpenWorkflows()
        {
            var displayWorkflowsPage = ViewModelFactory.CreateViewModel<DisplayWorkflowsPage>();

            displayWorkflowsPage.AddViewModel(GetWorkflowsServiceRequest.ResultList);
            // Adding to the unset delegate property simply assigns this method.
            displayWorkflowsPage.GetCurrentObjekt += GetCurrentObjekt;

            PopupNavigationService.DisplayPopup("Workflowpage", displayWorkflowsPage);

        }
        
        public virtual bool IsOpenWorkflowsVisibleCommand()
        {
            return IsOpenWorkflowsVisible;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Only the first constructor sets GetWorkflowsServiceRequest, so this guard keeps
            // other pages from dereferencing it.
            if (isWorkflowPage)
            {
                GetWorkflowsServiceRequest.OnSucceeded += GetWorkflowsServiceRequestOnOnSucceeded;
                GetWorkflowsServiceRequest.OnThrewException += GetWorkflowsServiceRequestOnOnThrewException;

                GetWorkflowsServiceRequest.Refresh();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            if (isWorkflowPage)
            {
                GetWorkflowsServiceRequest.OnSucceeded -= GetWorkflowsServiceRequestOnOnSucceeded;
                GetWorkflowsServiceRequest.OnThrewException -= GetWorkflowsServiceRequestOnOnThrewException;
            }
        }

        private void GetWorkflowsServiceRequestOnOnThrewException(Exception obj)
        {
            // A failed load just hides the command, without reporting the error.
            SetWorkflowsAvailable(false);
        }

        private void GetWorkflowsServiceRequestOnOnSucceeded()
        {
            SetWorkflowsAvailable(true);
        }

        private void SetWorkflowsAvailable(bool availability)
        {
            areWorkflowsAvailable = availability;

            // Both notifications are needed: the property one for bindings, the command one so
            // CanExecute is evaluated again.
            OnPropertyChanged(nameof(IsOpenWorkflowsVisible));
            OpenWorkflowsCommand.OnCanExecuteChanged();
        }
    }
}
