using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentGetTsPdfDto : DtoBase
    {
        public DocumentGetTsPdfDto(DocumentGetTsPdfResponse response) : base(response)
        {
            // Stays null when the reply is missing; callers read the download URL from it.
            Result = response?.Result;
        }

        public DocumentGetTsPdfResult Result { get; set; }
    }
}
