using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Workflow
{
    public class WorkflowGetDto : DtoBase
    {
        /// <summary>
        /// The workflow reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public WorkflowGetDto(WorkflowGetResponse response) : base(response)
        {
        }
    }
}
