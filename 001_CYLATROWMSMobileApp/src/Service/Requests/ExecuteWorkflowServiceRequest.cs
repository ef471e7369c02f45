/*
 * Runs one manual workflow event, chosen by WorkflowObjectKey and EventKey, through
 * IWorkflowService.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class ExecuteWorkflowServiceRequest: ServiceRequest, IExecuteWorkflowServiceRequest
    {
        public ExecuteWorkflowServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc/>
        public WorkflowObjectId WorkflowObjectKey { get; set; }
        
        /// <inheritdoc/>
        public WorkflowEventKey EventKey { get; set; }

        protected override Task FetchData()
        {
            // If GetInstanceOrNull returns null, the null-conditional makes FetchData return a
            // null Task. Both keys are read at this point, so they must be set first.
            return ServiceProvider.GetInstanceOrNull<IWorkflowService>()
                ?.ExecuteManuellEvent(CancellationTokenSource.Token, WorkflowObjectKey, EventKey);
        }
    }
}
