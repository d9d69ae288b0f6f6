/*
 * Request and response for a forward URL: the request sends forward_url, and the result returns a
 * trans_login_url string for the caller to use.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Contract;

public class TransLoginUrlRequest : RequestBase
{
    [JsonProperty("forward_url")]
    public string ForwardUrl { get; set; }
}

public class TransLoginUrlResponse : ResponseBase
{
    [JsonProperty("result")]
    public TransLoginUrlResult Result { get; set; }
}

public class TransLoginUrlResult
{
    [JsonProperty("trans_login_url")]
    public string TransLoginUrl { get; set; }
}
