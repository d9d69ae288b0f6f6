using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// 差戻し
/// </summary>
public class EnvelopeRejectSignRequest : RequestBase
{
    /// <summary>
    /// 封筒ID
    /// </summary>
    [JsonProperty("envelope_id")]
    public string EnvelopeId { get; set; } = default!;

    /// <summary>
    /// サイナーID
    /// </summary>
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// セキュリティトークン
    /// </summary>
    [JsonProperty("envelope_sign_token")]
    public string EnvelopeSignToken { get; set; } = default!;

    /// <summary>
    /// 差戻し理由
    /// </summary>
    [JsonProperty("comment")]
    public string? Comment { get; set; } = default!;
}

/// <summary>
/// 差し戻し 
/// </summary>
public class EnvelopeRejectSignResponse : ResponseBase
{
    /// <summary>
    /// 差戻し完了応答
    /// </summary>
    [JsonProperty("result")]
    public EnvelopeRejectSignResult Result { get; set; } = default!;
}

/// <summary>
/// Empty, because rejection returns nothing beyond ResponseBase.
/// </summary>
public class EnvelopeRejectSignResult
{}
