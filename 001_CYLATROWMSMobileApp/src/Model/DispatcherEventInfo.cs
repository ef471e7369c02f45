using CYLATRO.Data.Contracts.TransferObjects.Workflow;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// A manual workflow event the user can trigger for an object of the given type.
    /// </summary>
    public class DispatcherEventInfo
    {
        #region Properties

        public int Id { get; set; }

        public string DisplayName { get; set; }

        public WorkflowObjectId ObjectId { get; set; }

        #endregion Properties
    }
}
