/*
 * Sends a nullable PIN code; the reply AuthPinResult holds a nullable AuthPinCodeResult and,
 * unlike the other replies, does not derive from ResponseBase.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

public class UserAuthPinCodeRequest : RequestBase
{
    [JsonProperty("pin_code")]
    public string? PinCode { get; set; }
   
}

public class AuthPinResult
{

    [JsonProperty("result")]
    public AuthPinCodeResult? Result { get; set; }
}
