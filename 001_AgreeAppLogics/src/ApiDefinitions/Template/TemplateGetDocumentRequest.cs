/*
 * Asks for one template document's data, naming it by template_documents_id and picking the
 * download target with a DownloadType value.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// DownloadType is not nullable, so leaving it unset sends the enum's default value.
/// </summary>
public class TemplateGetDocumentRequest : RequestBase
{
    /// <summary>
    /// テンプレート書類ID
    /// </summary>
    [JsonProperty("template_documents_id")]
    public string TemplateDocumentsId { get; set; }
    
    /// <summary>
    /// ダウンロード対象
    /// </summary>
    [JsonProperty("download_type")]
    public DownloadType DownloadType { get; set; }
}
