using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class UpdateStatusDto : DtoBase
    {
        /// <summary>
        /// The update-status reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public UpdateStatusDto(UpdateStatusResponse response) : base(response)
        {
        }
    }
}
