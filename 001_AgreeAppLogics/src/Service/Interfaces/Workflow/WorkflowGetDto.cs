using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Workflow
{
    public class WorkflowGetDto : DtoBase
    {
        /// <summary>
        /// Besides what DtoBase reads, the workflow reply's result is passed through as Result.
        /// </summary>
        public WorkflowGetDto(WorkflowGetResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public WorkflowGetResult Result { get; set; }
    }
}
