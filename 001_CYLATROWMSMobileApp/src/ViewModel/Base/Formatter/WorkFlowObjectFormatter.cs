/*
 * Localizes WorkflowObjectId enum values through the key scheme inherited from EnumFormatter, so
 * keys start with WorkflowObjectId_.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class WorkflowObjectFormatter : EnumFormatter<WorkflowObjectId>, IWorkflowObjectFormatter
    {
        public WorkflowObjectFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
