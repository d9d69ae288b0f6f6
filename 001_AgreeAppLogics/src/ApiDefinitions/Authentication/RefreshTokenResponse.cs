/*
 * Refresh response whose constructor pre-creates Result, so Result stays non-null when the JSON
 * has no result key.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class RefreshTokenResponse : ResponseBase
{
    public RefreshTokenResponse()
    {
        Result = new RefreshTokenResult();
    }

    [JsonProperty("result")]
    public RefreshTokenResult Result { get; set; }
}
