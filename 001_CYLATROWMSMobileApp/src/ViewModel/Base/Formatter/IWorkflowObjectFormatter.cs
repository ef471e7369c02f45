using CYLATRO.Data.Contracts.TransferObjects.Workflow;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for WorkflowObjectId values.
    /// </summary>
    public interface IWorkflowObjectFormatter : IEnumFormatter<WorkflowObjectId>
    {
    }
}
