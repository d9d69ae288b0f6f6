/*
 * Refit definitions for the document endpoints, split into two interfaces. IDocumentApi holds the
 * ten general document calls, while the sign call sits alone in IDocumentSignetApi under
 * ILongTimeApi. Each method posts its request as JSON to the path on its attribute and returns
 * IApiResponse, so a failed status comes back as data rather than an exception. Callers pass a
 * CancellationToken to abandon a request.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public interface IDocumentApi
{
    [Post("/sp/document/detail")]
    Task<IApiResponse<DocumentDetailResponse>> GetDocumentDetail([Body] DocumentDetailRequest documenDetailRequest, CancellationToken cancellationToken);

    [Post("/sp/document/status")]
    Task<IApiResponse<DocumentStatusResponse>> GetDocumentStatus([Body] DocumentStatusRequest signerInfoRequest, CancellationToken cancellationToken);

    [Post("/sp/document/resend")]
    Task<IApiResponse<DocumentResendResponse>> ResendDocument([Body] DocumentResendRequest documentResendRequest, CancellationToken cancellationToken);

    [Post("/sp/document/getAll")]
    Task<IApiResponse<DocumentAllResponse>> GetAll([Body] DocumentAllRequest documentAllRequest, CancellationToken cancellationToken);

    [Post("/sp/document/getTsPdf")]
    Task<IApiResponse<DocumentGetTsPdfResponse>> GetTsPdf([Body] DocumentGetTsPdfRequest documentGetTsPdfRequest, CancellationToken cancellationToken);

    [Post("/sp/document/additionalField")]
    Task<IApiResponse<DocumentAdditionalFieldResponse>> AdditionalField([Body] DocumentAdditionalFieldRequest documentAdditionalFieldRequest, CancellationToken cancellationToken);

    [Post("/sp/document/signerChange")]
    Task<IApiResponse<SignerChangeResponse>> SignerChange([Body] SignerChangeRequest documentResendRequest, CancellationToken cancellationToken);

    [Post("/sp/document/updateStatus")]
    Task<IApiResponse<UpdateStatusResponse>> UpdateStatus([Body] UpdateStatusResquest documentResendRequest, CancellationToken cancellationToken);

    /// <summary>
    /// Posts to syncDocument, but its request and response are the DocumentAutoLink types.
    /// </summary>
    [Post("/sp/document/syncDocument")]
    Task<IApiResponse<DocumentAutoLinkResponse>> SyncDocuments([Body] DocumentAutoLinkRequest syncDocsRequest, CancellationToken cancellationToken);

    [Post("/sp/document/getSignerReport")]
    Task<IApiResponse<DocumentGetSignerReportResponse>> GetSignerReport([Body] DocumentGetSignerReportRequest getSignerReportRequest, CancellationToken cancellationToken);
}

/// <summary>
/// Kept apart from IDocumentApi so that only the sign call inherits ILongTimeApi; moving Signet
/// into IDocumentApi would remove that base interface from it.
/// </summary>
public interface IDocumentSignetApi : ILongTimeApi
{
    [Post("/sp/document/sign")]
    Task<IApiResponse<DocumentSignetResponse>> Signet([Body] DocumentSignetRequest documentSignetRequest, CancellationToken cancellationToken);
}
