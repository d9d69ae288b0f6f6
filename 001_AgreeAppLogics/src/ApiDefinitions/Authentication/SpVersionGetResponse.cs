/*
 * Response to SpVersionGet; Result holds the version list and is null if the JSON has no result.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class SpVersionGetResponse : ResponseBase
{
    [JsonProperty("result")]
    public SpVersionGetResult Result { get; set; }
}
