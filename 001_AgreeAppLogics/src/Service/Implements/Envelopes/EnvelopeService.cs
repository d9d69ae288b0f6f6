/*
 * Puts envelope, signing and driver-license format-check endpoints behind one service. Each call
 * goes through the matching one of three injected REST wrappers, and the raw response becomes a
 * result object. Every method uses the same pattern: a delegate for the API call, the caller's
 * cancellation token, Confirm retry mode and a true flag. Only the status lookup changes the
 * response, sorting signers by order number before wrapping it. Calls share no state beyond the
 * three wrappers set in the constructor.
 */
using System.Threading.Tasks;
using System.Threading;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Share;
using System.Linq;

namespace AgreeApp.Logics.Service.Implements.Envelopes
{
    public class EnvelopeService : IEnvelopeService
    {
        /// <summary>
        /// Most methods use this wrapper. Signing and the license format check each go through
        /// their own wrapper below.
        /// </summary>
        private readonly IRest<IEnvelopeApi> _envelopeApi;
        private readonly IRest<IEnvelopeSignApi> _envelopeSignApi;
        private readonly IRest<IEnvelopeLicenseFormatCheckApi> _envelopLicenseFormatCheckApi;

        /// <summary>
        /// The fields are readonly, so each wrapper is fixed for the life of the service once this
        /// constructor stores it.
        /// </summary>
        public EnvelopeService(IRest<IEnvelopeApi> envelopeApi,
            IRest<IEnvelopeSignApi> envelopeSignApi,
            IRest<IEnvelopeLicenseFormatCheckApi> envelopeLicenseFormatCheckApi)
        {
            _envelopeApi = envelopeApi;
            _envelopeSignApi = envelopeSignApi;
            _envelopLicenseFormatCheckApi = envelopeLicenseFormatCheckApi;
        }

        public async Task<EnvelopeSignerChangeDto> ChangeSigner(EnvelopeSignerChangeRequest signerChangeRequest, CancellationToken cancellationToken)
        {
            // The lambda captures the request and token, so the wrapper receives a delegate it can
            // invoke itself rather than a task that has already started.
            var response = await _envelopeApi.CallWithRetry(api =>
                api.ChangeSigner(signerChangeRequest, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeSignerChangeDto(response);
        }


        /// <summary>
        /// ParallelInfo is passed on to the endpoint unchanged, and the service never reads it.
        /// </summary>
        public async Task<EnvelopeLicenseFormatCheckDto> CheckDriverLicenseFormat(EnvelopeLicenseFormatCheckRequest licenseFormatCheckRequest, ParallelInfo parallelInfo, CancellationToken token)
        {
            var response = await _envelopLicenseFormatCheckApi.CallWithRetry(api =>
                api.CheckDriverLicenseFormat(licenseFormatCheckRequest, parallelInfo, token),
                token,
                RetryMode.Confirm, true);

            return new EnvelopeLicenseFormatCheckDto(response);
        }

        public async Task<EnvelopeSignInfoDto> GetEnvelopeSignInfo(EnvelopeSignInfoRequest envelopeSignInfoRequest, CancellationToken token)
        {

            var response = await _envelopeApi.CallWithRetry(api =>
                    api.GetEnvelopeSignInfo(envelopeSignInfoRequest, token),
                token,
                RetryMode.Confirm, true);

            return new EnvelopeSignInfoDto(response);
        }

        /// <summary>
        /// The call pattern matches the other methods. The only post-processing in this service
        /// follows the call.
        /// </summary>
        public async Task<EnvelopeStatusDto> GetEnvelopeStatus(EnvelopeStatusRequest envelopeStatusRequest, CancellationToken cancellationToken)
        {
            var response = await _envelopeApi.CallWithRetry(api =>
                    api.GetEnvelopeStatus(envelopeStatusRequest, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);
            // The null-conditional chain lets a missing response, result or signer list reach the
            // DTO unsorted instead of throwing.
            if (response?.Result?.EnvelopeSignerInfoList != null)
            {
                // OrderBy is a stable sort, so signers with equal OrderNo keep the server's order.
                // For example, orders 3, 1, 2 become 1, 2, 3. The sorted list replaces the
                // original on the response object itself, before the DTO is built.
                response.Result.EnvelopeSignerInfoList = response.Result.EnvelopeSignerInfoList.OrderBy(arg => arg.OrderNo).ToList();
            }
            // The DTO is built from the response even when the response or its result is null.
            return new EnvelopeStatusDto(response);
        }

        public async Task<EnvelopeSignerAttachmentDto> GetSignerAttachment(EnvelopeSignerAttachmentRequest envelopeSignerAttachmentRequest, CancellationToken cancellationToken)
        {
            var response = await _envelopeApi.CallWithRetry(api =>
                    api.GetSignerAttachment(envelopeSignerAttachmentRequest, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeSignerAttachmentDto(response);
        }

        public async Task<EnvelopeFileDataSignerAttachmentDto> GetFileDataSignerAttachment(EnvelopeFileDataSignerAttachmentRequest envelopeFileDataSignerAttachmentRequest, CancellationToken cancellationToken)
        {
            var response = await _envelopeApi.CallWithRetry(api =>
                    api.GetFileDataSignerAttachment(envelopeFileDataSignerAttachmentRequest, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeFileDataSignerAttachmentDto(response);
        }

        public async Task<EnvelopeSignerCommentDto> GetSignerComment(EnvelopeSignerCommentRequest signerCommentResquest, CancellationToken cancellationToken)
        {
            var result = await _envelopeApi.CallWithRetry(api =>
              api.SignerComment(signerCommentResquest, cancellationToken),
              cancellationToken,
              RetryMode.Confirm, true);

            return new EnvelopeSignerCommentDto(result);
        }

        public async Task<EnvelopeRejectSignDto> RejectSign(EnvelopeRejectSignRequest rejectSignResquest, CancellationToken cancellationToken)
        {
            var result = await _envelopeApi.CallWithRetry(api =>
              api.RejectSign(rejectSignResquest, cancellationToken),
              cancellationToken,
              RetryMode.Confirm, true);

            return new EnvelopeRejectSignDto(result);
        }

        /// <summary>
        /// ParallelInfo is passed on to the resend endpoint exactly as received.
        /// </summary>
        public async Task<EnvelopeResendDto> ResendEnvelope(EnvelopeResendRequest envelopeResendRequest, ParallelInfo parallelInfo, CancellationToken cancellationToken)
        {
            var response = await _envelopeApi.CallWithRetry(api =>
                api.ResendEnvelope(envelopeResendRequest, parallelInfo, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeResendDto(response);
        }

        /// <summary>
        /// The request is typed as ISearchRequest, so any implementation of that interface goes
        /// straight to the search endpoint along with ParallelInfo.
        /// </summary>
        public async Task<EnvelopeSearchDto> SearchEnvelope(ISearchRequest envelopeSearchRequest, ParallelInfo parallelInfo, CancellationToken cancellationToken)
        {
            var response = await _envelopeApi.CallWithRetry(api =>
                api.SearchEnvelope(envelopeSearchRequest, parallelInfo, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeSearchDto(response);
        }

        /// <summary>
        /// Signing uses the separate _envelopeSignApi wrapper rather than _envelopeApi, with the
        /// same Confirm mode and true flag.
        /// </summary>
        public async Task<EnvelopeSignDto> SignEnvelope(EnvelopeSignRequest envelopeSignRequest, CancellationToken token)
        {
            var response = await _envelopeSignApi.CallWithRetry(api =>
                    api.SignEnvelope(envelopeSignRequest, token),
                token,
                RetryMode.Confirm, true);

            return new EnvelopeSignDto(response);
        }

        /// <summary>
        /// The status update goes back through _envelopeApi, and its response is wrapped without
        /// changes.
        /// </summary>
        public async Task<EnvelopeUpdateStatusDto> UpdateStatus(EnvelopeUpdateStatusResquest updateStatusResquest, CancellationToken cancellationToken)
        {
               var response = await _envelopeApi.CallWithRetry(api =>
                api.UpdateStatus(updateStatusResquest, cancellationToken),
                cancellationToken,
                RetryMode.Confirm, true);

            return new EnvelopeUpdateStatusDto(response);
        }
    }
}
