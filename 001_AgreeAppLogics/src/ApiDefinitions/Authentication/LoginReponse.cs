/*
 * Login response whose constructor creates Result up front, so Result is not null even when the
 * payload has no result key.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class LoginReponse : ResponseBase
{
    [JsonProperty("result")]
    public Result Result { get; set; }

    public LoginReponse()
    {
        Result = new Result();
    }
}
