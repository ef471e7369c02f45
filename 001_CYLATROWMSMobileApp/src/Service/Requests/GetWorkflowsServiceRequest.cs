/*
 * Loads the manual dispatcher events for the workflow objects in WorkflowObjectKey as one list,
 * which ServiceListRequest.FetchData puts into ResultList.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetWorkflowsServiceRequest : ServiceListRequest<DispatcherEventInfo>, IGetWorkflowsServiceRequest
    {
        public GetWorkflowsServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public WorkflowObjectId[] WorkflowObjectKey { get; set; }


        protected override Task<List<DispatcherEventInfo>> FetchList(int offset, int limit)
        {
            // offset and limit are not forwarded; since IsAppendEnabled stays false here, Append
            // never runs and the whole list arrives in one Refresh.
            return ServiceProvider.GetInstanceOrNull<IWorkflowService>()?.GetAllManuellEvents(CancellationTokenSource.Token, WorkflowObjectKey);
        }
    }
}
