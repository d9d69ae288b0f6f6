namespace AgreeApp.Logics.Enums;

/// <summary>
/// Selects which set of envelope comments is searched.
/// </summary>
public enum EnvelopeCommentSearchType
{
    /// <summary>
    /// Comments for the signer
    /// </summary>
    CommentsForSigner = 1,

    /// <summary>
    /// Decline Comments
    /// </summary>
    DeclineComments = 2
}
