/*
 * Request body asking for a document's additional fields, identified only by its document_infos_id
 * value.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AgreeApp.Logics.ApiDefinitions.Documents
{
    public class DocumentAdditionalFieldRequest : RequestBase
    {
        [JsonProperty("document_infos_id")]
        public string DocumentInfoId { get; set; }
    }
}
