/*
 * Workflow apply states: 0 rejected, 1 approved, 2 approval required.
 */
namespace AgreeApp.Logics.Enums
{
    public enum WorkflowApplyStatus
    {
        Rejected = 0,
        Approved = 1,
        ApprovalRequired = 2
    }
}
