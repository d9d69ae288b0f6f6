/*
 * Fetches template details, search results, template documents, folders, plans and approver users,
 * and registers templates. Each method sends its request through an IRest wrapper's CallWithRetry
 * and wraps the raw result in a matching DTO. The two injected wrappers split the work: six of the
 * seven methods use _templateApi, and only RegistTemplate uses _templateRegistApi. The caller's
 * cancellation token goes both to the API call inside the lambda and to CallWithRetry itself.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Template;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Implements.Template
{
    /// <summary>
    /// Thin wrapper over the template APIs; registering goes through the long-timeout API.
    /// </summary>
    public class TemplateService : ITemplateService
    {
        /// <summary>
        /// Serves every call in this class except registering.
        /// </summary>
        readonly IRest<ITemplateApi> _templateApi;
        /// <summary>
        /// Used only by RegistTemplate.
        /// </summary>
        readonly IRest<ITemplateRegistForSpApi> _templateRegistApi;

        public TemplateService(IRest<ITemplateApi> templateApi, IRest<ITemplateRegistForSpApi> templateRegistApi)
        {
            _templateApi = templateApi;
            _templateRegistApi = templateRegistApi;
        }

        public async Task<TemplateDetailDto> DetailTemplate(TemplateDetailRequest request, CancellationToken cancellationToken)
        {
            // The call is passed as a lambda over the API, so the wrapper decides when and how
            // often it runs; the same token also cancels the wrapper's own waiting.
            var result = await _templateApi.CallWithRetry(api => api.DetailTemplate(request, cancellationToken), cancellationToken);
            return new TemplateDetailDto(result);
        }

        public async Task<TemplateSearchDto> SearchTemplate(TemplateSearchRequest request, CancellationToken cancellationToken)
        {
            var result = await _templateApi.CallWithRetry(api => api.SearchTemplate(request, cancellationToken), cancellationToken);
            return new TemplateSearchDto(result);
        }

        public async Task<TemplateGetDocumentDto> GetTemplateDocument(TemplateGetDocumentRequest request, CancellationToken cancellationToken)
        {
            var result = await _templateApi.CallWithRetry(api => api.GetTemplateDocument(request, cancellationToken), cancellationToken);
            return new TemplateGetDocumentDto(result);
        }

        public async Task<FolderGetDto> GetListFolders(FolderGetRequest request, CancellationToken cancellationToken)
        {
            // The service names GetListFolders and GetListPlans map to the API's GetFolder and
            // GetPlan, so a search for the API names will not find these methods.
            var result = await _templateApi.CallWithRetry(api => api.GetFolder(request, cancellationToken), cancellationToken);
            return new FolderGetDto(result);
        }

        public async Task<PlanGetDto> GetListPlans(PlanGetRequest request, CancellationToken cancellationToken)
        {
            var result = await _templateApi.CallWithRetry(api => api.GetPlan(request, cancellationToken), cancellationToken);
            return new PlanGetDto(result);
        }

        public async Task<TemplateRegistDto> RegistTemplate(TemplateRegistRequest request, CancellationToken cancellationToken)
        {
            // A change to how templates are registered belongs in ITemplateRegistForSpApi, not
            // ITemplateApi, because this is the one call routed through that wrapper.
            var result = await _templateRegistApi.CallWithRetry(api => api.RegistTemplate(request, cancellationToken), cancellationToken);
            return new TemplateRegistDto(result);
        }

        public async Task<ApproverUserDto> GetApproverUser(ApproverUserRequest request, CancellationToken cancellationToken)
        {
            var result = await _templateApi.CallWithRetry(api => api.GetApproverUser(request, cancellationToken), cancellationToken);
            return new ApproverUserDto(result);
        }
    }
}
