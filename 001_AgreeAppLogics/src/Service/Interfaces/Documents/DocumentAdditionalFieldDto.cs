using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentAdditionalFieldDto : DtoBase
    {
        /// <summary>
        /// The additional field reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DocumentAdditionalFieldDto(DocumentAdditionalFieldResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public DocumentAdditionalFieldResult Result { get; set; }
    }
}
