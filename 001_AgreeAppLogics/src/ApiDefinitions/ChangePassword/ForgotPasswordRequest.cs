/*
 * Models the forgotten-password flow as JSON bodies: a reset request sent by login id with a
 * send-mail flag, a response that may return a token, and a change request that sends the new
 * password with a token. None of the request types here derive from RequestBase, so they carry
 * only their own properties; the logged-in variant adds an access token.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.ChangePassword;

public class ForgotPassChangeRequest
{
    [JsonProperty("password")]
    public string Password { get; set; }

    [JsonProperty("token")]
    public string Token { get; set; }
}

public class ForgotPassChangeResponse : ResponseBase
{
}

public class ForgotPassResetRequest
{
    /// <summary>
    /// The property is named Email, but its value goes out under the login_id key.
    /// </summary>
    [JsonProperty("login_id")]
    public string Email { get; set; }
    [JsonProperty("is_send_mail")]
    public IsSendMail IsSendMail { get; set; }
}

public class ForgotPassResetLoginRequest : ForgotPassResetRequest
{
    /// <summary>
    /// Read-only and computed, so it takes whatever static RequestBase.CurrentAccessToken holds at
    /// the moment of serialization, not at construction time.
    /// </summary>
    [JsonProperty("access_token")]
    public string AccessToken => RequestBase.CurrentAccessToken;
}

public class ForgotPassResetResponse : ResponseBase
{
    [JsonProperty("result")]
    public ForgotPassResetResult Result { get; set; }
}

public class ForgotPassResetResult
{
    [JsonProperty("token")]
    public string Token { get; set; }
}
