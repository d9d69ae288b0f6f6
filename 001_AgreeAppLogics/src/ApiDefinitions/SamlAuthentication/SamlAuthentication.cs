using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.SamlAuthentication;

/// <summary>
/// SAML認証(リクエスト)
/// </summary>
public class SamlAuthRequest
{
    /// <summary>
    /// ユーザーのログインID
    /// </summary>
    [JsonProperty("login_id")]
    public string LoginId { get; set; } = default!;
}

/// <summary>
/// SAML認証(レスポンス)
/// </summary>
public class SamlAuthResponse : ResponseBase
{
    /// <summary>
    /// 出力情報一覧
    /// </summary>
    [JsonProperty("result")]
    public SamlAuthInfomation Result { get; set; } = default!;
}

/// <summary>
/// 出力情報一覧
/// </summary>
public class SamlAuthInfomation
{ 
    /// <summary>
    /// ログインURL
    /// </summary>
    [JsonProperty("login_url")]
    public string LoginUrl { get; set; } = default!;

    /// <summary>
    ///　SAML認証識別トークン
    /// </summary>
    [JsonProperty("saml_token")]
    public string SamlToken { get; set; } = default!;
}
