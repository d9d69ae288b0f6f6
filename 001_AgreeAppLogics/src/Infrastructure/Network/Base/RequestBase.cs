using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.Base;

/// <summary>
/// Base of every request that carries the session: the current access token is sent as
/// "access_token". The token state is shared app-wide.
/// </summary>
public abstract class RequestBase
{
    public static string CurrentAccessToken { get; private set; }

    public static string CurrentRefreshToken { get; private set; }

    public static string CurrentLoginId { get; set; }

    public static DateTime? CurrentExpirationDate { get; private set; }

    [JsonProperty("access_token")]
    public virtual string AccessToken => CurrentAccessToken;

    public static void SetAccessToken(string accessToken) => CurrentAccessToken = accessToken;

    public static void SetRefreshToken(string refreshToken) => CurrentRefreshToken = refreshToken;

    public static void SetExpirationDate(DateTime? expirationDate) => CurrentExpirationDate = expirationDate;
}
