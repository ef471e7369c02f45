/*
 * A group header in the workflow popup; its title is the localized name of the workflow's object
 * type, and it shows no details.
 */
using System;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class WorkflowHeaderViewModel : PreviewModel<DispatcherEventInfo>
    {
        private readonly IWorkflowObjectFormatter workflowObjectFormatter;
        public WorkflowHeaderViewModel(IBaseViewModelParams parameters, IWorkflowObjectFormatter workflowObjectFormatter, DispatcherEventInfo model) : base(parameters, model)
        {
            this.workflowObjectFormatter = workflowObjectFormatter ?? throw new ArgumentNullException(nameof(workflowObjectFormatter));

            // The title is computed here, once the formatter field has been assigned.
            UpdateTitle();
        }

        protected override string GetDetails()
        {
            return null;
        }

        protected override string GetTitle()
        {
            return workflowObjectFormatter?.FormatEnum(DefinedModel.ObjectId);
        }
    }
}
