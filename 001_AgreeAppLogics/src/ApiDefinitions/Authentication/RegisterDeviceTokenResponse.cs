/*
 * Response to RegisterDeviceToken with no constructor initializer, so Result, which carries
 * device_id, is null when the JSON omits it.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class RegisterDeviceTokenReponse : ResponseBase
{
    [JsonProperty("result")] public ResultDeviceTokenReponse Result { get; set; }
}

public class ResultDeviceTokenReponse
{
    [JsonProperty("device_id")] public string DeviceId { get; set; }
}
