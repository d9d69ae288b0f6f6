/*
 * Request that adds no fields, so its body is only what RequestBase supplies; the result type is
 * empty, so a reply gives nothing beyond ResponseBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents
{
    public class DocumentAutoLinkRequest : RequestBase
    {

    }

    public class DocumentAutoLinkResponse : ResponseBase
    {
        [JsonProperty("result")]
        public DocumentAutoLinkResult Result { get; set; }
    }

    public class DocumentAutoLinkResult
    {
    }
}
