/*
 * PIN check response whose constructor creates Result up front, so reading Result.Result needs no
 * null check on Result when the key is absent.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

public class UserAuthPinCodeResponse : ResponseBase
{
    public UserAuthPinCodeResponse()
    {
        this.Result = new UserAuthPinCodeResult();
    }

    [JsonProperty("result")]
    public UserAuthPinCodeResult Result { get; set; }
}
