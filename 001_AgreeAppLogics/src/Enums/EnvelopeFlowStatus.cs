/*
 * Seven envelope stages numbered 1 to 7; zero, the default, is not one of them.
 */
namespace AgreeApp.Logics.Enums;

public enum EnvelopeFlowStatus
{
    WaitingForWorkflowApproval = 1,
    WaitingForSignature = 2,
    SignatureCompleted = 3,
    FinalSignatureCompleted = 4,
    Deleted = 5,
    SignerDeclines = 6,
    WorkflowReject = 7
}
