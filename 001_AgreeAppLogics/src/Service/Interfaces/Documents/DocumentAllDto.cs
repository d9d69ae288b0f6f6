using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentAllDto : DtoBase
    {
        /// <summary>
        /// The get-all reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DocumentAllDto(DocumentAllResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public DocumentAllResult Result { get; set; }
    }
}
