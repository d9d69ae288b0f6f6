namespace AgreeApp.Logics.Enums;

// State awaiting signature
public enum DocumentState
{
    /// <summary>
    /// Waiting for approval
    /// </summary>
    CorrespondenceRequired = 1,

    /// <summary>
    ///  Waiting for signature
    /// </summary>
    Requesting = 2,

    /// <summary>
    /// Signature completed
    /// </summary>
    Completed = 3,

    /// <summary>
    /// Suspend
    /// </summary>
    Suspended = 4
}
