/*
 * Request and response for listing the attachments that signers sent on one envelope. The request
 * carries only the envelope ID. The reply groups attachments by signer, each SignerAttachment
 * holding contact details and a list of AttachmentFileInfo entries. This request type is also the
 * base of EnvelopeFileDataSignerAttachmentRequest. That call takes the signer ID and attachment ID
 * from this list, on top of the inherited envelope ID, to fetch one file's content.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// 署名者の添付ファイル一覧
/// </summary>
public class EnvelopeSignerAttachmentRequest : RequestBase
{
    /// <summary>
    /// 封筒ID
    /// </summary>
    [JsonProperty("envelope_id")]
    public string EnvelopeId { get; set; } = default!;
}

public class EnvelopeSignerAttachmentResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeSignerAttachmentResult Result { get; set; } = default!;
}

public class EnvelopeSignerAttachmentResult
{
    /// <summary>
    /// 署名者単位の添付ファイルリスト
    /// </summary>
    [JsonProperty("signer_attachment_list")]
    public List<SignerAttachment> SignerAttachmentList { get; set; } = default!;
}

public class SignerAttachment
{
    /// <summary>
    /// サイナーID
    /// </summary>
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// 署名者名
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; } = default!;

    /// <summary>
    /// 署名者組織名
    /// </summary>
    [JsonProperty("organize_name")]
    public string OrganizeName { get; set; } = default!;

    /// <summary>
    /// 署名者メールアドレス
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; } = default!;

    /// <summary>
    /// 署名者電話番号
    /// </summary>
    [JsonProperty("phone")]
    public string Phone { get; set; } = default!;

    /// <summary>
    /// 添付ファイルリスト
    /// </summary>
    [JsonProperty("attachment_file_list")]
    public List<AttachmentFileInfo> AttachmentFileList { get; set; } = default!;
}

/// <summary>
/// EnvelopeSignerAttachmentInfoId is the value EnvelopeFileDataSignerAttachmentRequest sends to
/// fetch this file's base64 body; FileName names it for display or saving.
/// </summary>
public class AttachmentFileInfo
{
    /// <summary>
    /// 添付ファイルID
    /// </summary>
    [JsonProperty("envelope_signer_attachment_info_id")]
    public string EnvelopeSignerAttachmentInfoId { get; set; } = default!;

    /// <summary>
    /// ファイル名
    /// </summary>
    [JsonProperty("file_name")]
    public string FileName { get; set; } = default!;
}
