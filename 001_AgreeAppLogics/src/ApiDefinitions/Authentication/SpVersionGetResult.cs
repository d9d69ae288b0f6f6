/*
 * Wraps version_list; VersionList is null, not empty, when the key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class SpVersionGetResult
{
    [JsonProperty("version_list")]
    public List<SpVersionInfo> VersionList { get; set; }
}
