using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.SamlAuthentication
{
    public class SamlAuthDto : DtoBase
    {
        /// <summary>
        /// The SAML auth reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public SamlAuthDto(SamlAuthResponse response) : base(response)
        {
        }
    }
}
