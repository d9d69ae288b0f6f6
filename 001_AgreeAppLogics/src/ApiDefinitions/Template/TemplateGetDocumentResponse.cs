/*
 * Receives a template document's data as one string under result.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public class TemplateGetDocumentResponse : ResponseBase
{
    /// <summary>
    /// No JsonProperty here, so when reading, Json.NET matches the result key to this property name
    /// without regard to case.
    /// </summary>
    public TemplateGetDocumentResult Result { get; set; }
}

public class TemplateGetDocumentResult
{
    /// <summary>
    /// テンプレート書類データ
    /// </summary>
    [JsonProperty("documents_data")]
    public string DocumentData { get; set; }
}
