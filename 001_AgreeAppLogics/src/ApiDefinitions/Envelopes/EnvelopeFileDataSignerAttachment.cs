/*
 * Request and response shapes, serialized with Newtonsoft.Json, for fetching the content of one
 * attachment a signer sent: the request inherits the envelope ID from
 * EnvelopeSignerAttachmentRequest and adds the signer and attachment IDs, and the reply carries
 * the file under result.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// 署名者から送付された添付ファイルの取得
/// </summary>
public class EnvelopeFileDataSignerAttachmentRequest : EnvelopeSignerAttachmentRequest
{
    /// <summary>
    /// 送付先ID
    /// </summary>
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// 添付ファイルID
    /// </summary>
    [JsonProperty("envelope_signer_attachment_info_id")]
    public string EnvelopeSignerAttachmentInfoId { get; set; } = default!;
}

public class EnvelopeFileDataSignerAttachmentResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeFileDataSignerAttachmentResult Result { get; set; } = default!;
}

/// <summary>
/// The file arrives as a base64 string, so it must be decoded to bytes before it is written out or
/// shown.
/// </summary>
public class EnvelopeFileDataSignerAttachmentResult
{
    /// <summary>
    /// base64文字列
    /// </summary>
    [JsonProperty("file_data")]
    public string FileData { get; set; } = default!;
}
