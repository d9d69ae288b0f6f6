using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentGetSignerReportDto : DtoBase
    {
        /// <summary>
        /// The signer report reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DocumentGetSignerReportDto(DocumentGetSignerReportResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public DocumentGetSignerReportResult Result { get; set; }
    }
}
