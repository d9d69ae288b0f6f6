/*
 * One listed version string plus whether it is required; IsRequired is null when absent.
 */
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class SpVersionInfo
{
    [JsonProperty("version")]
    public string Version { get; set; }

    [JsonProperty("is_required")]
    public Enums.IsNewVersionRequired? IsRequired { get; set; }
}
