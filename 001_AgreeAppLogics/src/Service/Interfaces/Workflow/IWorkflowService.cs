/*
 * Declares the workflow API for fetching a workflow and applying one, each taking a request object
 * and a CancellationToken and returning its own DTO.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Workflow;

namespace AgreeApp.Logics.Service.Interfaces.Workflow
{
  public interface IWorkflowService
  {
    Task<WorkflowGetDto> GetWorkflow(WorkflowGetRequest workflowGetRequest, CancellationToken cancellationToken);
    Task<WorkflowApplyDto> ApplyWorkflow(WorkflowApplyRequest workflowApplyRequest, CancellationToken cancellationToken);
  }
}
