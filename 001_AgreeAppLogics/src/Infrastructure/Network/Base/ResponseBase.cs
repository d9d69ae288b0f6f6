using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.Base;

/// <summary>
/// Base of every response: the server's "status" code ("0" is OK) and "message"; the rest is
/// filled in by RestApiWrapper and SafeJsonContentSerializer.
/// </summary>
public abstract class ResponseBase
{
    public const string StatusOk = "0";

    [JsonProperty("status")]
    public string Status { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; }

    [JsonIgnore]
    public bool IsStatusOk => Status == StatusOk;

    [JsonIgnore]
    public int StatusCode { get; set; }

    [JsonIgnore]
    public Uri RedirectUrl { get; set; }

    [JsonIgnore]
    public ConnectionResult ConnectionResult { get; set; }

    [JsonIgnore]
    public Exception SerializerError { get; private set; }

    public void OnError(Exception exception) => SerializerError = exception;
}
