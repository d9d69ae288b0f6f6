/*
 * Request and response for changing a signer on an envelope. The request identifies the envelope
 * through SignerId, EnvelopeSignerId and a sign token, and gives name, organization, email, phone
 * and an optional comment. The reply's result is empty.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// サイナー変更
/// </summary>
public class EnvelopeSignerChangeRequest : RequestBase
{
    [JsonProperty("envelope_id")]
    public string EnvelopeId { get; set; } = default!;

    [JsonProperty("signer_id")]
    public string SignerId { get; set; } = default!;

    [JsonProperty("organize_name")]
    public string? Organize { get; set; } = default!;

    [JsonProperty("name")]
    public string? Name { get; set; } = default!;

    /// <summary>
    /// Email is the only contact field not marked nullable; organization, name, phone and comment
    /// may be sent as null.
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; } = default!;

    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    [JsonProperty("envelope_sign_token")]
    public string EnvelopeSignToken { get; set; } = default!;

    [JsonProperty("phone")]
    public string? Phone { get; set; } = default!;
        
    [JsonProperty("comment")]
    public string? Comment { get; set; } = default!;
}

public class EnvelopeSignerChangeResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeSignerChangeResult Result { get; set; } = default!;
}

public class EnvelopeSignerChangeResult
{}
