/*
 * A single workflow entry in the popup, showing DisplayName as details and no title;
 * DisplayWorkflowsPage runs it when it is selected.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class WorkflowViewModel : PreviewModel<DispatcherEventInfo>
    {
        public WorkflowViewModel(IBaseViewModelParams parameters, DispatcherEventInfo model) : base(parameters, model)
        {
        }

        protected override string GetDetails()
        {
            return DefinedModel.DisplayName;
        }

        protected override string GetTitle()
        {
            return null;
        }
    }
}
