using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentStatusDto : DtoBase
    {
        /// <summary>
        /// Besides what DtoBase reads, the document status reply's result is passed through as Result.
        /// </summary>
        public DocumentStatusDto(DocumentStatusResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public DocumentStatusResult Result { get; set; }
    }
}
