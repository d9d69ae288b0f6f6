using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
/// <summary>
/// Response to the SAML authentication request; its token is later sent back in
/// LoginRequest.SamlToken.
/// </summary>
public class SamlAuthResponse : ResponseBase
{
    [JsonProperty("result")]
    public SamlAuthResult Result { get; set; }
}

public class SamlAuthResult
{
    [JsonProperty("saml_token")]
    public string SamlToken { get; set; }
}
