/*
 * Version-list request that adds the platform Type to what RequestBase sends.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class SpVersionGetRequest : RequestBase
{
    [JsonProperty("type")]
    public Enums.PlatformType Type { get; set; }
}
