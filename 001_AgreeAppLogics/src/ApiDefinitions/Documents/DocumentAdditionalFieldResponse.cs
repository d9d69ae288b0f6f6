/*
 * Reply to the additional-field request: the object under the JSON key result is read into
 * DocumentAdditionalFieldResult, alongside whatever ResponseBase maps.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AgreeApp.Logics.ApiDefinitions.Documents
{
    public class DocumentAdditionalFieldResponse : ResponseBase
    {
        [JsonProperty("result")]
        public DocumentAdditionalFieldResult Result { get; set; }
    }
}
