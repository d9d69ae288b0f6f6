using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentStatusDto : DtoBase
    {
        /// <summary>
        /// The document status reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DocumentStatusDto(DocumentStatusResponse response) : base(response)
        {
        }
    }
}
