using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model;

/// <summary>
/// What the envelope submenu ("KeySubmenu") offers: the envelope, the current signer's ids and
/// whether the signer may still reject or the envelope was already declined.
/// </summary>
public class SubmenuState
{
    public DocumentManagementModel DocumentInfo { get; set; }

    public string EnvelopeId { get; set; }

    public string EnvelopeSignerId { get; set; }

    public string EnvelopeSignToken { get; set; }

    /// <summary>
    /// True while it is the current user's turn to sign, so signing can be rejected.
    /// </summary>
    public bool CanReject { get; set; }

    public bool IsRejected { get; set; }

    public IsInpersonSignature? IsInPerson { get; set; }

    public bool IsInScreenPreviewDocument { get; set; }
}

public static class SubmenuUtils
{
    /// <summary>
    /// True when a signer declined the envelope (not a workflow rejection or a cancel).
    /// </summary>
    public static bool CheckEnvelopeStatusIsRejected(DocumentManagementModel documentInfo)
    {
        return documentInfo?.EnvelopeStatus == EnvelopeSearchStatus.SignerDeclines;
    }
}
