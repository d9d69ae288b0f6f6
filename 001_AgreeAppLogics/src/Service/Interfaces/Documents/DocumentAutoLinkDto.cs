using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentAutoLinkDto : DtoBase
    {
        /// <summary>
        /// The document sync reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DocumentAutoLinkDto(DocumentAutoLinkResponse response) : base(response)
        {
        }
    }
}
