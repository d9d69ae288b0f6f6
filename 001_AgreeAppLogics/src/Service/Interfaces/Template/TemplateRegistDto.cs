using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateRegistDto : DtoBase
    {
        /// <summary>
        /// The template register reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public TemplateRegistDto(TemplateRegistResponse response) : base(response)
        {
        }
    }
}
