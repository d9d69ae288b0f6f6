/*
 * Refit interface that mixes template calls with folder, plan and approver-user lookups. Every
 * call posts JSON to the path on its attribute and returns IApiResponse. Template registration
 * lives in ITemplateRegistForSpApi, under ILongTimeApi.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public interface ITemplateApi
{
    [Post("/sp/template/search")]
    Task<IApiResponse<TemplateSearchResponse>> SearchTemplate([Body] TemplateSearchRequest body, CancellationToken cancellationToken);

    [Post("/sp/template/detail")]
    Task<IApiResponse<TemplateDetailResponse>> DetailTemplate([Body] TemplateDetailRequest body, CancellationToken cancellationToken);

    [Post("/sp/template/getDocument")]
    Task<IApiResponse<TemplateGetDocumentResponse>> GetTemplateDocument([Body] TemplateGetDocumentRequest body, CancellationToken cancellationToken);

    /// <summary>
    /// This path and the next two lie outside /sp/template: folder, plan and user/approver.
    /// </summary>
    [Post("/sp/folder/get")]
    Task<IApiResponse<FolderGetResponse>> GetFolder([Body] FolderGetRequest body, CancellationToken cancellationToken);

    [Post("/sp/plan/get")]
    Task<IApiResponse<PlanGetResponse>> GetPlan([Body] PlanGetRequest body, CancellationToken cancellationToken);

    [Post("/sp/user/approver/get")]
    Task<IApiResponse<ApproverUserResponse>> GetApproverUser([Body] ApproverUserRequest body, CancellationToken cancellationToken);
}
