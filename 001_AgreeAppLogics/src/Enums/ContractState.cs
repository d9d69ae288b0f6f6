namespace AgreeApp.Logics.Enums;

/// <summary>
/// Server contract status codes. The numbers are not sequential and are grouped into
/// ContractStateGroup, so new codes must also be placed into a group.
/// </summary>
public enum ContractState
{
    /// <summary>
    /// Waiting for approval
    /// </summary>
    ApprovalRequired = 11,

    /// <summary>
    /// Sits next to ApprovalRequired (11); both fall under different groups in ContractStateGroup.
    /// </summary>
    WaitingForApproval = 12,

    /// <summary>
    /// Signature pending
    /// </summary>
    SignatureRequired = 21,

    /// <summary>
    /// Grouped under WaitingForConfirmation together with 12.
    /// </summary>
    WaitingForSignature = 22,

    /// <summary>
    /// Rejected signature
    /// </summary>
    SignatureDeclined = 50,

    /// <summary>
    /// Approval denied
    /// </summary>
    ApprovalRejected = 51,

    /// <summary>
    /// Grouped under Expired together with 90.
    /// </summary>
    Withdrawn = 60,

    /// <summary>
    /// Signature expired
    /// </summary>
    SignatureExpired = 90,

    /// <summary>
    /// Grouped under ActionRequired together with 11 and 21.
    /// </summary>
    WaitingForProcessing = 100,

    /// <summary>
    /// Signature process complete
    /// </summary>
    SignatureComplete = 200
}
