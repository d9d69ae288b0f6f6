/*
 * Wraps a template search reply for the service layer: the reply goes to DtoBase and its typed
 * result is kept.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateSearchDto : DtoBase
    {
        /// <summary>
        /// Passes on the template search reply's result.
        /// </summary>
        public TemplateSearchDto(TemplateSearchResponse response) : base(response)
        {
            // With a null reply the null-conditional leaves Result null instead of throwing here.
            Result = response?.Result;
        }

        public TemplateSearchResult Result { get; set; }
    }
}
