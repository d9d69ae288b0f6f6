using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class ApproverUserDto : DtoBase
    {
        /// <summary>
        /// The approver reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public ApproverUserDto(ApproverUserResponse response) : base(response)
        {
        }
    }
}
