/*
 * Login body that writes its five properties under their JsonProperty keys; unlike most request
 * types here, it does not derive from RequestBase.
 */
using Newtonsoft.Json;
using AgreeApp.Logics.Enums;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class LoginRequest
{
    [JsonProperty("login_id")]
    public string Email { get; set; }

    [JsonProperty("password")]
    public string Password { get; set; }

    [JsonProperty("saml_token")]
    public string SamlToken { get; set; }

    [JsonProperty("is_auto_login")]
    public IsAutoLogin? IsAutoLogin { get; set; }

    [JsonProperty("two_factor_auth_code")]
    public string TwoFactorAuthCode { get; set; }
}
