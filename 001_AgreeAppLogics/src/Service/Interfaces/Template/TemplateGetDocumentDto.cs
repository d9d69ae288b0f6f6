/*
 * Wraps a template document reply for the service layer: the reply goes to DtoBase and its typed
 * result is kept.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateGetDocumentDto : DtoBase
    {
        /// <summary>
        /// Passes on the template document reply's result.
        /// </summary>
        public TemplateGetDocumentDto(TemplateGetDocumentResponse response) : base(response)
        {
            // With a null reply the null-conditional leaves Result null instead of throwing here.
            Result = response?.Result;
        }

        public TemplateGetDocumentResult Result { get; set; }
    }
}
