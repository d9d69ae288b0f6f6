/*
 * Holds the nullable PIN verdict, which is null when the JSON had no result key.
 */
using AgreeApp.Logics.Enums;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;
public class UserAuthPinCodeResult
{
    [JsonProperty("result")]
    public AuthPinCodeResult? Result { get; set; }
}
