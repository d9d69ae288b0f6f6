/*
 * SamlAuthResult binds saml_token, the same key LoginRequest uses to send a SAML token.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
public class SamlAuthResult
{
    [JsonProperty("saml_token")]
    public string SamlToken { get; set; }
}
