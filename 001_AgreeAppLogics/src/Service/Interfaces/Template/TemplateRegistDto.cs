/*
 * Wraps the template register reply for callers, keeping what DtoBase reads from it plus the
 * reply's Result.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class TemplateRegistDto : DtoBase
    {
        /// <summary>
        /// Passes on the template register reply's result.
        /// </summary>
        public TemplateRegistDto(TemplateRegistResponse response) : base(response)
        {
            // A null response leaves Result null instead of throwing.
            Result = response?.Result;
        }

        public Result Result { get; set; }
    }
}
