/*
 * Device registration body whose token is a static shared by all instances; call SetFirebaseToken
 * before sending, or device_token goes out empty.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class RegisterDeviceTokenRequest : RequestBase
{
    [JsonProperty("device_token")]
    public string DeviceToken => _firebaseToken ?? string.Empty;

    [JsonIgnore]
    private static string _firebaseToken;

    public static void SetFirebaseToken(string firebaseToken)
    {
        _firebaseToken = firebaseToken;
    }
}
