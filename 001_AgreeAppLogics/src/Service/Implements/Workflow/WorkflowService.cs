/*
 * Wraps the workflow API behind IWorkflowService. Each method sends its request through the
 * injected IRest wrapper's CallWithRetry and wraps whatever reply comes back in a DTO. The same
 * cancellation token goes to both the API call and the retry wrapper.
 */
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Implements.Workflow
{
    public class WorkflowService : IWorkflowService
    {
        readonly IRest<IWorkflowApi> _workflowApi;

        public WorkflowService(IRest<IWorkflowApi> workflowApi)
        {
            _workflowApi = workflowApi;
        }

        public async Task<WorkflowGetDto> GetWorkflow(WorkflowGetRequest workflowGetRequest, CancellationToken cancellationToken)
        {
            // One token covers both the API call and the retries, so cancelling it can stop the
            // request and any retry.
            var result = await _workflowApi.CallWithRetry(api => api.GetWorkflow(workflowGetRequest, cancellationToken), cancellationToken);
            return new WorkflowGetDto(result);
        }

        public async Task<WorkflowApplyDto> ApplyWorkflow(WorkflowApplyRequest workflowApplyRequest, CancellationToken cancellationToken)
        {
            var result = await _workflowApi.CallWithRetry(api => api.ApplyWorkflow(workflowApplyRequest, cancellationToken), cancellationToken);
            return new WorkflowApplyDto(result);
        }
    }
}
