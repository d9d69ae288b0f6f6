/*
 * Request body that names one device by its identifier, sent under device_id together with
 * whatever RequestBase contributes.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class DeleteDeviceTokenRequest : RequestBase
{
    [JsonProperty("device_id")]
    public string DeviceId { get; set; }
}
