/*
 * Asks for one template's detail, naming it by the template_id key.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public class TemplateDetailRequest : RequestBase
{
    /// <summary>
    /// テンプレートID
    /// </summary>
    [JsonProperty("template_id")]
    public string TemplateId { get; set; }
}
