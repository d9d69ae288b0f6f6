/*
 * Request for a whole document download, keyed by xid, control number and document info id, with a
 * download type and operation. The result returns the document both as documents_data and as
 * documents_url strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentAllRequest : RequestBase
{
    [JsonProperty("xid")]
    public string XId { get; set; }

    [JsonProperty("download_type")]
    public DownloadType DownloadType { get; set; }

    [JsonProperty("operation")]
    public OperationDocumentAllType Operation { get; set; }
    [JsonProperty("control_number")]
    public string ControlNumber { get; set; }
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; }
}

public class DocumentAllResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentAllResult Result { get; set; }
}

public class DocumentAllResult
{
    [JsonProperty("documents_data")]
    public string DocumentData { get; set; }
    [JsonProperty("documents_url")]
    public string DocumentUrl { get; set; }
}
