/*
 * Refit interface for the envelope endpoints, covering envelopes, their signers, comments and
 * signer attachments. Every method posts its request as JSON to the path on its attribute and
 * returns IApiResponse, so failure statuses arrive as data instead of exceptions. Two of the calls
 * also take a ParallelInfo, which Refit sends as query parameters alongside the body.
 */
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

public interface IEnvelopeApi
{
    /// <summary>
    /// The path ends in search2; the body is any ISearchRequest, the same type
    /// IContractApi.SearchContract takes, and ParallelInfo is sent in the query.
    /// </summary>
    [Post("/sp/envelope/search2")]
    Task<IApiResponse<EnvelopeSearchResponse>> SearchEnvelope([Body] ISearchRequest envelopeSearchRequest, [Query] ParallelInfo parallelInfo, CancellationToken cancellationToken);

    [Post("/sp/envelope/signInfo")]
    Task<IApiResponse<EnvelopeSignInfoResponse>> GetEnvelopeSignInfo([Body] EnvelopeSignInfoRequest envelopeSignInfoRequest, CancellationToken cancellationToken);

    [Post("/sp/envelope/status")]
    Task<IApiResponse<EnvelopeStatusResponse>> GetEnvelopeStatus([Body] EnvelopeStatusRequest envelopeStatusRequest, CancellationToken cancellationToken);

    /// <summary>
    /// Apart from search, this is the only call here that also sends ParallelInfo in the query.
    /// </summary>
    [Post("/sp/envelope/resend")]
    Task<IApiResponse<EnvelopeResendResponse>> ResendEnvelope([Body] EnvelopeResendRequest envelopeResendRequest, [Query] ParallelInfo parallelInfo, CancellationToken cancellationToken);

    [Post("/sp/envelope/signerChange")]
    Task<IApiResponse<EnvelopeSignerChangeResponse>> ChangeSigner([Body] EnvelopeSignerChangeRequest envelopeSignerChangeRequest, CancellationToken cancellationToken);

    /// <summary>
    /// Posts to updateSignStatus, which is a different path from IDocumentApi.UpdateStatus,
    /// although both methods share the name UpdateStatus.
    /// </summary>
    [Post("/sp/envelope/updateSignStatus")]
    Task<IApiResponse<EnvelopeUpdateStatusResponse>> UpdateStatus([Body] EnvelopeUpdateStatusResquest envelopeUpdateStatusRequest, CancellationToken cancellationToken);

    [Post("/sp/envelope/comment/search")]
    Task<IApiResponse<EnvelopeSignerCommentResponse>> SignerComment([Body] EnvelopeSignerCommentRequest envelopeSignerCommentRequest, CancellationToken cancellationToken);

    [Post("/sp/envelope/rejectSign")]
    Task<IApiResponse<EnvelopeRejectSignResponse>> RejectSign([Body] EnvelopeRejectSignRequest envelopeRejectSignRequest, CancellationToken cancellationToken);

    [Post("/sp/envelope/signerAttachment/get")]
    Task<IApiResponse<EnvelopeSignerAttachmentResponse>> GetSignerAttachment([Body] EnvelopeSignerAttachmentRequest envelopeSignerAttachmentRequest, CancellationToken cancellationToken);

    [Post("/sp/envelope/signerAttachment/getFileData")]
    Task<IApiResponse<EnvelopeFileDataSignerAttachmentResponse>> GetFileDataSignerAttachment([Body] EnvelopeFileDataSignerAttachmentRequest envelopeFileDataSignerAttachmentRequest, CancellationToken cancellationToken);
}
