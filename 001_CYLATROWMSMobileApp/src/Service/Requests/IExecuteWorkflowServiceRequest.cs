/*
 * Plain request with no result property; its inputs are a WorkflowObjectId and a WorkflowEventKey.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IExecuteWorkflowServiceRequest : IServiceRequest
    {
        WorkflowObjectId WorkflowObjectKey { get; set; }
        WorkflowEventKey EventKey { get; set; }
    }
}
