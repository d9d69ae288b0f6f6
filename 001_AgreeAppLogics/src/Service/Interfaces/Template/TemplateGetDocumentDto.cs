using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateGetDocumentDto : DtoBase
    {
        /// <summary>
        /// The template document reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public TemplateGetDocumentDto(TemplateGetDocumentResponse response) : base(response)
        {
        }
    }
}
