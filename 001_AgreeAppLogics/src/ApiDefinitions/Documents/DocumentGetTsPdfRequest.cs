/*
 * Download request keyed only by document info id, with a download type and operation; unlike
 * DocumentAllRequest it sends no xid or control number. The result has a separate class but the
 * same two string fields.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentGetTsPdfRequest : RequestBase
{
    [JsonProperty("download_type")]
    public DownloadType DownloadType { get; set; }

    [JsonProperty("operation")]
    public OperationDocumentAllType Operation { get; set; }
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; }
}

public class DocumentGetTsPdfResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentGetTsPdfResult Result { get; set; }
}
public class DocumentGetTsPdfResult
{
    [JsonProperty("documents_data")]
    public string DocumentData { get; set; }
    [JsonProperty("documents_url")]
    public string DocumentUrl { get; set; }
}
