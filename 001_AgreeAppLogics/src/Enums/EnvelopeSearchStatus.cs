namespace AgreeApp.Logics.Enums;

/// <summary>
/// Search status values that share codes 5 to 7 with EnvelopeFlowStatus.
/// </summary>
public enum EnvelopeSearchStatus
{
    /// <summary>
    /// Cancelled 解約
    /// </summary>
    Canceled = 5,

    /// <summary>
    /// Rejection 署名者辞退
    /// </summary>
    SignerDeclines = 6,

    /// <summary>
    /// Workflow 署名依頼却下
    /// </summary>
    WorkflowRejected = 7,
}
