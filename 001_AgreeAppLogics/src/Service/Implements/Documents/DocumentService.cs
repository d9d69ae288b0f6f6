/*
 * Exposes document operations as thin async wrappers over REST clients. Each method makes one call
 * through CallWithRetry on the document API client, except Signet, which uses a separate signet
 * client. Raw responses are wrapped in per-operation DTO types. Only the status call changes a
 * response before wrapping, and only the additional-field call builds its own request.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Documents;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System;

namespace AgreeApp.Logics.Service.Implements.Documents
{
    public class DocumentService : IDocumentService
    {
        readonly IRest<IDocumentApi> _documentApi;
        readonly IRest<IDocumentSignetApi> _documentSignetApi;
        public DocumentService(IRest<IDocumentApi> documentApi, IRest<IDocumentSignetApi> documentSignetApi)
        {
            _documentApi = documentApi;
            _documentSignetApi = documentSignetApi;
        }

        public async Task<DocumentDetailDto> GetDocumentDetail(DocumentDetailRequest documenDetailRequest, CancellationToken cancellationToken)
        {
            // The same cancellation token goes both to the API call and to the retry wrapper.
            var result = await _documentApi.CallWithRetry(api => api.GetDocumentDetail(documenDetailRequest, cancellationToken), cancellationToken);

            return new DocumentDetailDto(result);
        }

        public async Task<DocumentStatusDto> GetDocumentStatus(DocumentStatusRequest signerinfoRequest, CancellationToken cancellationToken)
        {
            var result = await _documentApi.CallWithRetry(api => api.GetDocumentStatus(signerinfoRequest, cancellationToken), cancellationToken);
            // The null-conditional chain skips sorting when the response, its result or the list
            // is missing, and the DTO is still built.
            if (result?.Result?.SigningInfoDtos != null)
                result.Result.SigningInfoDtos = result.Result.SigningInfoDtos.OrderBy(arg=>arg.OrderNo).ToList();
            return new DocumentStatusDto(result);
        }

        public async Task<DocumentResendDto> ResendDocument(DocumentResendRequest documentResendRequest, CancellationToken cancellationToken)
        {
            var result = await _documentApi.CallWithRetry(api => api.ResendDocument(documentResendRequest, cancellationToken), cancellationToken);
            return new DocumentResendDto(result);
        }

        public async Task<DocumentAllDto> GetAll(DocumentAllRequest documentResendRequest, CancellationToken token)
        {
            var result = await _documentApi.CallWithRetry(api => api.GetAll(documentResendRequest, token), token);

            return new DocumentAllDto(result);
        }
        public async Task<DocumentAdditionalFieldDto> AdditionalField(string documentInfoId, CancellationToken token)
        {
            // Only the document ID comes from the caller; the request is built here with that
            // single field set.
            var request = new DocumentAdditionalFieldRequest()
            {
                DocumentInfoId = documentInfoId
            };
            var result = await _documentApi.CallWithRetry(api => api.AdditionalField(request, token), token);

            return new DocumentAdditionalFieldDto(result);
        }

        public async Task<DocumentSignetDto> Signet(DocumentSignetRequest documentSignetRequest, CancellationToken token)
        {
            // Signet is the one operation sent through the signet client rather than the document
            // client.
            var result = await _documentSignetApi.CallWithRetry(api => api.Signet(documentSignetRequest, token), token);

            return new DocumentSignetDto(result);
        }

        public async Task<SignerChangeDto> SignerChange(SignerChangeRequest signerChangeRequest, CancellationToken cancellationToken)
        {
            var result = await _documentApi.CallWithRetry(api => api.SignerChange(signerChangeRequest, cancellationToken), cancellationToken);

            return new SignerChangeDto(result);
        }

        public async Task<UpdateStatusDto> UpdateStatus(UpdateStatusResquest updateStatusResquest, CancellationToken cancellationToken)
        {
            var result = await _documentApi.CallWithRetry(api => api.UpdateStatus(updateStatusResquest, cancellationToken), cancellationToken);

            return new UpdateStatusDto(result);
        }

        public async Task<DocumentAutoLinkDto> SyncDocs(DocumentAutoLinkRequest autoLinkDocsResquest, CancellationToken cancellationToken)
        {
            // The request is sent to the API's SyncDocuments call and the response is wrapped as
            // an auto-link result.
            var result = await _documentApi.CallWithRetry(api => api.SyncDocuments(autoLinkDocsResquest, cancellationToken), cancellationToken);

            return new DocumentAutoLinkDto(result);
        }

        public async Task<DocumentGetSignerReportDto> GetSignerReport(DocumentGetSignerReportRequest getSignerReportRequest, CancellationToken cancellationToken)
        {
            var result = await _documentApi.CallWithRetry(api => api.GetSignerReport(getSignerReportRequest, cancellationToken), cancellationToken);

            return new DocumentGetSignerReportDto(result);
        }

        public async Task<DocumentGetTsPdfDto> GetTsPdf(DocumentGetTsPdfRequest documentGetTsPdfRequest, CancellationToken token)
        {
            // The PDF call passes the request through unchanged, and its response is wrapped
            // as-is.
            var result = await _documentApi.CallWithRetry(api => api.GetTsPdf(documentGetTsPdfRequest, token), token);

            return new DocumentGetTsPdfDto(result);
        }

    }
}
