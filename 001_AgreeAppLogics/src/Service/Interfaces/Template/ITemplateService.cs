/*
 * Declares the template API, where every method takes its own request object and a
 * CancellationToken and returns a matching DTO, covering template detail, search, documents and
 * registration as well as folder, plan and approver-user lookups.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Template;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
  public interface ITemplateService
  {
    Task<TemplateDetailDto> DetailTemplate(TemplateDetailRequest request, CancellationToken cancellationToken);
    Task<TemplateSearchDto> SearchTemplate(TemplateSearchRequest request, CancellationToken cancellationToken);
    Task<TemplateGetDocumentDto> GetTemplateDocument(TemplateGetDocumentRequest request, CancellationToken cancellationToken);
    Task<FolderGetDto> GetListFolders(FolderGetRequest request, CancellationToken cancellationToken);
    Task<PlanGetDto> GetListPlans(PlanGetRequest request, CancellationToken cancellationToken);
    Task<TemplateRegistDto> RegistTemplate(TemplateRegistRequest request, CancellationToken cancellationToken);
    Task<ApproverUserDto> GetApproverUser(ApproverUserRequest request, CancellationToken cancellationToken);
  }
}
