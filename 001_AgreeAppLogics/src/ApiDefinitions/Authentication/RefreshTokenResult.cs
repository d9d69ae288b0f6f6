/*
 * Token set behind RefreshTokenResponse.Result: user id, access token, optional expiry and refresh
 * token; ExpirationDate is null when the key is absent.
 */
using Newtonsoft.Json;
using System;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class RefreshTokenResult
{
    [JsonProperty("user_id")]
    public string UserId { get; set; }

    [JsonProperty("access_token")]
    public string AccessToken { get; set; }

    [JsonProperty("expiration_date")]
    public DateTime? ExpirationDate { get; set; }

    [JsonProperty("refresh_token")]
    public string RefreshToken { get; set; }
}
