using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Workflow
{
    public class WorkflowApplyDto : DtoBase
    {
        /// <summary>
        /// The workflow apply reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public WorkflowApplyDto(WorkflowApplyResponse response) : base(response)
        {
        }
    }
}
