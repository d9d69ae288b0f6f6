using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class PlanGetDto : DtoBase
    {
        /// <summary>
        /// The plan reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public PlanGetDto(PlanGetResponse response) : base(response)
        {
        }
    }
}
