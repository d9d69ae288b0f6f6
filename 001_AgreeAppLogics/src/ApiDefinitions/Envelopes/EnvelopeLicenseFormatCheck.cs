/*
 * Request and response shapes for a driver's license image format check. The request names the
 * envelope and the signer, with an optional sign token. It says which side of the license the
 * image shows and sends the image as base64 with a numeric format code. The result reports pass or
 * fail, an error count, and whether the check limit has been exceeded.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// ImageFormat is a plain int, so it is sent as 0 unless the caller sets it to the fixed value 2
/// given in its remark; SurfaceType and EnvelopeSignToken are nullable and go out as null when left
/// unset under Newtonsoft.Json's default null handling.
/// </summary>
public class EnvelopeLicenseFormatCheckRequest : RequestBase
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
    public string? EnvelopeSignToken { get; set; } = default!;
    
    /// <summary>
    /// 免許証の表・裏
    /// </summary>
    [JsonProperty("surface_type")]
    public DriverLicenseSurfaceType? SurfaceType { get; set; } = default!;

    /// <summary>
    /// base64文字列
    /// </summary>
    [JsonProperty("image_data")]
    public string ImageData { get; set; } = default!;

    /// <summary>
    /// 画像データ形式
    /// </summary>
    /// <remarks>2で固定</remarks>
    [JsonProperty("image_format")]
    public int ImageFormat { get; set; }
}

public class EnvelopeLicenseFormatCheckResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeLicenseFormatCheckResult Result { get; set; } = default!;
}

/// <summary>
/// All three result fields are nullable, so a reply that omits one leaves it null rather than a
/// default enum or zero.
/// </summary>
public class EnvelopeLicenseFormatCheckResult
{
    /// <summary>
    /// チェック結果
    /// </summary>
    [JsonProperty("is_ok")]
    public IsDriverLicenseChecked? IsOk { get; set; } = default!;

    /// <summary>
    /// エラー個数
    /// </summary>
    [JsonProperty("error_count")]
    public int? ErrorCount { get; set; } = default!;

    /// <summary>
    /// 免許証フォーマットチェック超過判定
    /// </summary>
    [JsonProperty("is_limit_over")]
    public IsDriverLicenseCheckLimitOver? IsLimitOver { get; set; } = default!;
}
