/*
 * Wraps a template detail reply for the service layer: the reply goes to DtoBase and its typed
 * result is kept.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateDetailDto : DtoBase
    {
        /// <summary>
        /// Passes on the template detail reply's result.
        /// </summary>
        public TemplateDetailDto(TemplateDetailResponse response) : base(response)
        {
            // With a null reply the null-conditional leaves Result null instead of throwing here.
            Result = response?.Result;
        }

        public TemplateDetailResult Result { get; set; }
    }
}
