using Newtonsoft.Json;

namespace AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;

/// <summary>
/// Remote config value "server_release_info": the maintenance window in Tokyo time and its notice.
/// </summary>
public class ServerReleaseResponse
{
    [JsonProperty("release_datetime_from")]
    public DateTime? ReleaseDatetimeFrom { get; set; }

    [JsonProperty("release_datetime_to")]
    public DateTime? ReleaseDatetimeTo { get; set; }

    [JsonProperty("comment")]
    public string Comment { get; set; }

    [JsonProperty("comment_en")]
    public string CommentEn { get; set; }
}

public class ServerReleaseDto
{
    public DateTime? ReleaseDatetimeFrom { get; set; }

    public DateTime? ReleaseDatetimeTo { get; set; }

    public string Comment { get; set; }

    public string CommentEn { get; set; }
}
