/*
 * List request of DispatcherEventInfo, taking several WorkflowObjectId values as one array.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IGetWorkflowsServiceRequest : IServiceListRequest<DispatcherEventInfo>
    {
        WorkflowObjectId[] WorkflowObjectKey { get; set; }
    }
}
