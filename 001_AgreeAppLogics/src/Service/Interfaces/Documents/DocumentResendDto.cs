/*
 * Wraps a resend reply. It carries only the status fields that DtoBase reads.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentResendDto : DtoBase
    {
        public DocumentResendDto(DocumentResendResponse response) : base(response)
        {
        }
    }
}
