using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class SignerChangeDto : DtoBase
    {
        /// <summary>
        /// The signer change reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public SignerChangeDto(SignerChangeResponse response) : base(response)
        {
        }
    }
}
