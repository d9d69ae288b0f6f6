/*
 * Wraps a SAML authentication reply. DtoBase takes the status fields, and Result is null when the
 * reply is missing.
 */
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.SamlAuthentication
{
    public class SamlAuthDto : DtoBase
    {
        public SamlAuthDto(SamlAuthResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public SamlAuthInfomation Result { get; set; }
    }
}
