/*
 * Refit interface to read a workflow and to apply one. Each posts its request as JSON and returns
 * IApiResponse for the caller to check.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Workflow;

public interface IWorkflowApi
{
    [Post("/sp/workflow/get")]
    Task<IApiResponse<WorkflowGetResponse>> GetWorkflow([Body] WorkflowGetRequest workflowGetRequest, CancellationToken cancellationToken);

    [Post("/sp/workflow/apply")]
    Task<IApiResponse<WorkflowApplyResponse>> ApplyWorkflow([Body] WorkflowApplyRequest workflowApplyRequest, CancellationToken cancellationToken);
}
