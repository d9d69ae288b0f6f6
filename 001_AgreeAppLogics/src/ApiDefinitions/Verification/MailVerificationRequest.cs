/*
 * Body for confirming identity by mail, carrying a token and a login id. It has no base class, so
 * these two keys are all it sends.
 */
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Verification;

/// <summary>
/// UserName is written under the login_id key, so fill it with the login id.
/// </summary>
public class MailVerificationRequest
{
    /// <summary>
    /// 本人確認トークン
    /// </summary>
    [JsonProperty("token")]
    public string VerificationToken { get; set; }

    /// <summary>
    /// ユーザーID
    /// </summary>
    [JsonProperty("login_id")]
    public string UserName { get; set; }
}
