using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateDetailDto : DtoBase
    {
        /// <summary>
        /// The template detail reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public TemplateDetailDto(TemplateDetailResponse response) : base(response)
        {
        }
    }
}
