using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class FolderGetDto : DtoBase
    {
        /// <summary>
        /// The folder reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public FolderGetDto(FolderGetResponse response) : base(response)
        {
        }
    }
}
