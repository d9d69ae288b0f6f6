/*
 * Deletes a user by a nullable UserId; the reply adds nothing to ResponseBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

public class UserDeleteRequest : RequestBase
{
    /// <summary>
    /// 送信者ユーザID
    /// </summary>
    [JsonProperty("user_id")]
    public string? UserId { get; set; }
}

public class UserDeleteResponse : ResponseBase
{
}
