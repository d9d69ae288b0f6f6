/*
 * Requests a signer report for a document by xid and control number, with a download type and an
 * is_sign choice. The result returns documents_data and documents_url strings, the same shape as
 * the other download results.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentGetSignerReportRequest : RequestBase
{
    [JsonProperty("xid")]
    public string XId { get; set; }
    [JsonProperty("control_number")]
    public string ControlNumber { get; set; }

    [JsonProperty("download_type")]
    public DownloadType DownloadType { get; set; }

    [JsonProperty("is_sign")]
    public SignerReportIsSign IsSign { get; set; }
}

public class DocumentGetSignerReportResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentGetSignerReportResult Result { get; set; }
}
public class DocumentGetSignerReportResult
{
    [JsonProperty("documents_data")]
    public string DocumentData { get; set; }

    [JsonProperty("documents_url")]
    public string DocumentUrl { get; set; }
}
