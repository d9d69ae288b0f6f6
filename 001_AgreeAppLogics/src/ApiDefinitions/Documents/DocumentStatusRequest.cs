/*
 * Polls a document's progress by document info id. The result gives an overall flow status, the
 * xid, and one SigningInfoDto per signer. Each signer entry has its order, its signed state,
 * identity, its own document token and a signing time.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentStatusRequest : RequestBase
{
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; }
}

public class DocumentStatusResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentStatusResult Result { get; set; }
}
public class DocumentStatusResult
{
    [JsonProperty("document_status")]
    public DocumentFlowStatus? DocumentStatus { get; set; }

    [JsonProperty("xid")]
    public string Xid { get; set; }

    [JsonProperty("signing_info")]
    public List<SigningInfoDto> SigningInfoDtos { get; set; }
}

public class SigningInfoDto
{
    /// <summary>
    /// The order number arrives as a string, so ordering by it compares text, not numbers.
    /// </summary>
    [JsonProperty("order_no")]
    public string OrderNo { get; set; }
    [JsonProperty("status")]
    public SignedStatus SignedStatus { get; set; }
    [JsonProperty("organize_nm")]
    public string Organize { get; set; }
    [JsonProperty("name_nm")]
    public string Name { get; set; }
    [JsonProperty("signer_id")]
    public string SignerId { get; set; }
    [JsonProperty("document_token")]
    public string DocumentToken { get; set; }
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; }
    [JsonProperty("email")]
    public string Email { get; set; }
    [JsonProperty("signing_datetime")]
    [JsonConverter(typeof(DateTimeNullableConverter), "yyyy-MM-ddTHH:mm:ss")]
    public DateTime? SigningDateTime { get; set; }
}
