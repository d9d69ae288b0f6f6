using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateSearchDto : DtoBase
    {
        /// <summary>
        /// The template search reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public TemplateSearchDto(TemplateSearchResponse response) : base(response)
        {
        }
    }
}
