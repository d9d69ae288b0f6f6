/*
 * Reads the answer to registering a template: an envelope status plus arrays of returned documents
 * and signers under result.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public class TemplateRegistResponse : ResponseBase
{
    /// <summary>
    /// Null when the body lacks result.
    /// </summary>
    [JsonProperty("result")]
    public Result Result { get; set; }
}

/// <summary>
/// A top-level class named plainly Result, unlike the prefixed result types nearby. EnvelopeStatus
/// is a non-nullable long, so a missing key reads as 0.
/// </summary>
public class Result
{
    /// <summary>
    /// 送信完了時の updated envelope_statusを取得
    /// </summary>
    [JsonProperty("envelope_status")]
    public long EnvelopeStatus { get; set; }
    
    /// <summary>
    /// Both arrays stay null when their keys are missing.
    /// </summary>
    [JsonProperty("document_list")]
    public DocumentList[] DocumentList { get; set; }
    
    [JsonProperty("signer_list")]
    public SignerList[] SignerList { get; set; }

}

/// <summary>
/// DocumentId and ControlNumber are longs, so a missing key reads as 0 and a non-numeric value
/// fails conversion.
/// </summary>
public class DocumentList
{
    /// <summary>
    /// 書類名
    /// </summary>
    [JsonProperty("document_name")]
    public string DocumentName { get; set; }
    
    /// <summary>
    /// 書類ID
    /// </summary>
    [JsonProperty("document_id")]
    public long DocumentId { get; set; }
    
    /// <summary>
    /// 整理番号
    /// </summary>
    [JsonProperty("control_number")]
    public long ControlNumber { get; set; }
}
