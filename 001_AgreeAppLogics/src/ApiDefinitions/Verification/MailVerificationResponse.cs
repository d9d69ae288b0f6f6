/*
 * Answer to the mail verification call. Its result type declares no fields.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Verification;

public class MailVerificationResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public MailVerificationResult Result { get; set; }
}

/// <summary>
/// Empty, so Json.NET's default handling ignores any keys inside result.
/// </summary>
public class MailVerificationResult
{
}
