/*
 * Request and response for resending the signing request notice, addressed by envelope, signer and
 * an optional sign token; the reply's result object has no fields.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// 署名依頼完了通知の再送
/// </summary>
public class EnvelopeResendRequest : RequestBase
{
    [JsonProperty("envelope_id")]
    public string EnvelopeId { get; set; } = default!;
        
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// Nullable, so the request can be built without a sign token.
    /// </summary>
    [JsonProperty("envelope_sign_token")]
    public string? EnvelopeSignToken { get; set; } = default!;
}

public class EnvelopeResendResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeResendResult Result { get; set; } = default!;
}

public class EnvelopeResendResult
{

}
