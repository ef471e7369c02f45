/*
 * Lists the manual workflow events for a set of workflow objects and executes one of them, both as
 * GET requests against workflow URLs built here.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WorkflowService : RestClientService, IWorkflowService
    {
        public WorkflowService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<DispatcherEventInfo>> GetAllManuellEvents(CancellationToken cancellationToken, WorkflowObjectId[] workflowObjectKeys)
        {
            var urlStringBuilder = new StringBuilder("workflow");
            // Each key becomes a workflowObjectKey query parameter, with '?' before the first and
            // '&' before the rest; e.g. keys with int values 3 and 5 give
            // workflow?workflowObjectKey=3&workflowObjectKey=5, and an empty array leaves just
            // workflow.
            for (int i = 0; i < workflowObjectKeys.Length; i++)
            {
                var workflowObjectKey = workflowObjectKeys[i];
                var urlParameterStart = i == 0 ? "?" : "&";
                urlStringBuilder.Append($"{urlParameterStart}workflowObjectKey={(int)workflowObjectKey}");
            }

            return GetList<DispatcherEventInfo, MobileDispatcherEventInfoDto>(cancellationToken, urlStringBuilder.ToString());
        }

        public Task ExecuteManuellEvent(CancellationToken cancellationToken, WorkflowObjectId workflowObjectKey, WorkflowEventKey eventKey)
        {
            var url = $"workflow/workflowObject/{(int)workflowObjectKey}/event{eventKey.WorkflowEventId}/objekt{eventKey.WorkflowTriggerId}/execute";
            // The execute request is a plain GET whose reply string is not read; the returned Task
            // completes when the request does.
            return RestClient.Get(cancellationToken, url);
        }
    }
}
