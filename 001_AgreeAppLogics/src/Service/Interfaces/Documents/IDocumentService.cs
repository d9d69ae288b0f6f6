using AgreeApp.Logics.ApiDefinitions.Documents;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    /// <summary>
    /// Every call takes a cancellation token as its last argument. Most take a request type and
    /// return a Dto with a matching name, but AdditionalField takes the document info id as a plain
    /// string instead. None of these calls takes a ParallelInfo or a RetryMode, unlike the search
    /// calls in IContractService and IEnvelopeService.
    /// </summary>
    public interface IDocumentService
    {
        /// <summary>
        /// This is a generic method designed to facilitate the call to the ContractDocumentDetail operation.
        /// </summary>
        /// <param name="documentDetailRequest">A DocumentDetailRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentDetailDto containing the ContractDocumentDetail operation data.</returns>
        public Task<DocumentDetailDto> GetDocumentDetail(DocumentDetailRequest documentDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the ContractDocumentDetail operation.
        /// </summary>
        /// <param name="documentStatusRequest">A DocumentStatusRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentStatusDto containing the ContractDocumentDetail operation data.</returns>
        Task<DocumentStatusDto> GetDocumentStatus(DocumentStatusRequest documentStatusRequest, CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the ContractDocumentDetail operation.
        /// </summary>
        /// <param name="documentResendRequest">A DocumentResendRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentResendDto containing the ContractDocumentDetail operation data.</returns>
        Task<DocumentResendDto> ResendDocument(DocumentResendRequest documentResendRequest, CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the DocumentGetAll operation.
        /// </summary>
        /// <param name="documentGetAllRequest">A DocumentAllRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentAllDto containing the DocumentGetAll operation data.</returns>
        Task<DocumentAllDto> GetAll(DocumentAllRequest documentGetAllRequest, CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the DocumentGetTsPdf operation.
        /// </summary>
        /// <param name="documentGetTsPdfRequest">A DocumentGetTsPdfRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentGetTsPdfDto containing the DocumentGetTsPdf operation data.</returns>
        Task<DocumentGetTsPdfDto> GetTsPdf(DocumentGetTsPdfRequest documentGetTsPdfRequest, CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the DocumentAdditionalField operation.
        /// </summary>
        /// <param name="documentInfoId">A DocumentAdditionalFieldRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentAdditionalFieldDto containing the DocumentAdditionalField operation data.</returns>
        Task<DocumentAdditionalFieldDto> AdditionalField(string documentInfoId, CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the DocumentSignet operation.
        /// </summary>
        /// <param name="documentSignetRequest">A DocumentSignetRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentSignetDto containing the DocumentSignet operation data.</returns>
        Task<DocumentSignetDto> Signet(DocumentSignetRequest documentSignetRequest, CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the DocumentSignet operation.
        /// </summary>
        /// <param name="signerChangeRequest">A DocumentSignetRequest contains the required data for the ContractDocumentDetail operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a DocumentSignetDto containing the DocumentSignet operation data.</returns>
        Task<SignerChangeDto> SignerChange(SignerChangeRequest signerChangeRequest, CancellationToken cancellationToken);

        /// <summary>
        /// IEnvelopeService also declares an UpdateStatus, with envelope request and Dto types, and
        /// the two are not interchangeable.
        /// </summary>
        Task<UpdateStatusDto> UpdateStatus(UpdateStatusResquest updateStatusResquest, CancellationToken cancellationToken);

        /// <summary>
        /// SyncDocs uses the DocumentAutoLink request and Dto types rather than types named after
        /// SyncDocs.
        /// </summary>
        Task<DocumentAutoLinkDto> SyncDocs(DocumentAutoLinkRequest autoLinkDocsResquest, CancellationToken cancellationToken);

        /// <summary>
        /// This returns DocumentGetSignerReportDto for the given request, and no retry option is
        /// offered.
        /// </summary>
        Task<DocumentGetSignerReportDto> GetSignerReport(DocumentGetSignerReportRequest getSignerReportRequest, CancellationToken cancellationToken);
    }
}
