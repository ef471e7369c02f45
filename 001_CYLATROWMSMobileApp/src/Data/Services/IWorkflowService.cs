/*
 * Declares listing the manual workflow events for a set of workflow objects and executing one of
 * them.
 */
using System.Collections.Generic;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IWorkflowService
    {
        /// <summary>
        /// Takes an array of keys, so one call covers several objects.
        /// </summary>
        Task<List<DispatcherEventInfo>> GetAllManuellEvents(CancellationToken cancellationToken, WorkflowObjectId[] workflowObjectKeys);

        /// <summary>
        /// Returns a bare Task, so success carries no value and failure shows only through the
        /// task.
        /// </summary>
        Task ExecuteManuellEvent(CancellationToken cancellationToken, WorkflowObjectId workflowObjectKey, WorkflowEventKey eventKey);
    }
}
