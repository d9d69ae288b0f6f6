using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Signatures
{
    public class DeleteSignatureDto : DtoBase
    {
        /// <summary>
        /// The delete reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public DeleteSignatureDto(DeleteSignatureResponse response) : base(response)
        {
        }
    }
}
