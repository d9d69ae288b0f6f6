/*
 * Refresh body that reads RequestBase's CurrentRefreshToken when serialized and overrides
 * AccessToken to null and unserialized, so no access token is sent.
 */
using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class RefreshTokenRequest : RequestBase
{
    [JsonProperty("refresh_token")]
    public string RefreshToken => CurrentRefreshToken;

    [JsonIgnore]
    public override string AccessToken => null;
}
