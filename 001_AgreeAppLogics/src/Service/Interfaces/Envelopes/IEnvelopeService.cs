using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    /// <summary>
    /// Only SearchEnvelope, ResendEnvelope and CheckDriverLicenseFormat take a ParallelInfo, which
    /// always comes just before the token. No member here takes a RetryMode.
    /// </summary>
    public interface IEnvelopeService
    {
        /// <summary>
        /// This is a generic method designed to facilitate the call to the Search envelope operation.
        /// </summary>
        /// <param name="envelopeSearchRequest">A SearchRequest contains the required data for the Search envelope operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a EnvelopeSearchDto containing the Search envelope operation data.</returns>
        public Task<EnvelopeSearchDto> SearchEnvelope(ISearchRequest envelopeSearchRequest,
            ParallelInfo parallelInfo,
            CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Check Envelope Status operation.
        /// </summary>
        /// <param name="envelopeStatusRequest">A EnvelopeStatusRequest contains the required data for the Check Envelope Status operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a EnvelopeStatusDto containing the Check Envelope Status operation data.</returns>
        public Task<EnvelopeStatusDto> GetEnvelopeStatus(EnvelopeStatusRequest envelopeStatusRequest,
            CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Resend Envelope operation.
        /// </summary>
        /// <param name="envelopeResendRequest">A EnvelopeResendRequest contains the required data for the Resend Envelope operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a EnvelopeResendDto containing the Resend Envelope operation data.</returns>
        public Task<EnvelopeResendDto> ResendEnvelope(EnvelopeResendRequest envelopeResendRequest,
            ParallelInfo parallelInfo,
            CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Get Envelope Sign Info operation.
        /// </summary>
        /// <param name="envelopeSignInfoRequest">A EnvelopeSignInfoRequest contains the required data for the Get Envelope Sign Info operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a EnvelopeSignInfoDto containing the Get Envelope Sign Info operation data.</returns>
        public Task<EnvelopeSignInfoDto> GetEnvelopeSignInfo(EnvelopeSignInfoRequest envelopeSignInfoRequest,
            CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Change Signer operation.
        /// </summary>
        /// <param name="signerChangeRequest">A EnvelopeSignerChangeRequest contains the required data for the Change Signer operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a EnvelopeSignerChangeDto containing the Change Signer operation data.</returns>
        Task<EnvelopeSignerChangeDto> ChangeSigner(EnvelopeSignerChangeRequest signerChangeRequest,
            CancellationToken cancellationToken);


        /// <summary>
        /// This has the same name as IDocumentService.UpdateStatus but uses envelope types, so keep
        /// the two distinct.
        /// </summary>
        Task<EnvelopeUpdateStatusDto> UpdateStatus(EnvelopeUpdateStatusResquest updateStatusResquest,
            CancellationToken cancellationToken);

        Task<EnvelopeSignerCommentDto> GetSignerComment(EnvelopeSignerCommentRequest signerCommentResquest,
            CancellationToken cancellationToken);

        Task<EnvelopeRejectSignDto> RejectSign(EnvelopeRejectSignRequest rejectSignResquest,
            CancellationToken cancellationToken);

        /// <summary>
        /// GetSignerAttachment and GetFileDataSignerAttachment take different request types, and
        /// each returns its own Dto.
        /// </summary>
        Task<EnvelopeSignerAttachmentDto> GetSignerAttachment(
            EnvelopeSignerAttachmentRequest envelopeSignerAttachmentRequest, CancellationToken cancellationToken);

        Task<EnvelopeFileDataSignerAttachmentDto> GetFileDataSignerAttachment(
            EnvelopeFileDataSignerAttachmentRequest envelopeFileDataSignerAttachmentRequest, CancellationToken cancellationToken);

        /// <summary>
        /// The parameter here is named token, while most neighbours use cancellationToken, so
        /// callers using named arguments must match this name.
        /// </summary>
        Task<EnvelopeSignDto> SignEnvelope(EnvelopeSignRequest envelopeSignRequest, CancellationToken token);

        Task<EnvelopeLicenseFormatCheckDto> CheckDriverLicenseFormat(EnvelopeLicenseFormatCheckRequest licenseFormatCheckRequest, ParallelInfo parallelInfo, CancellationToken token);
    }
}
