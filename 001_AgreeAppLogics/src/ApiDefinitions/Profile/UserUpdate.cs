/*
 * Request and response for updating one user. The request names the user by a required ID and may
 * set the name, division, role and smartphone authentication flag. The reply returns the user's
 * details in UserUpdate.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

/// <summary>
/// Only UserId is non-nullable; the other fields go out as null when unset under Newtonsoft.Json's
/// default null handling.
/// </summary>
public class UserUpdateRequest : RequestBase
{
    /// <summary>
    /// ユーザID
    /// </summary>
    [JsonProperty("user_id")]
    public string UserId { get; set; } = default!;

    /// <summary>
    /// 氏名
    /// </summary>
    [JsonProperty("name_nm")]
    public string? Name { get; set; } = default!;

    /// <summary>
    /// 部署名
    /// </summary>
    [JsonProperty("division_nm")]
    public string? Division { get; set; } = default!;

    /// <summary>
    /// アカウント種別
    /// </summary>
    [JsonProperty("role")]
    public UserRole? Role { get; set; } = default!;

    /// <summary>
    /// スマートフォン認証の有無
    /// </summary>
    [JsonProperty("is_sp_available")]
    public SmartPhoneAvailability? SmartPhoneAvailability { get; set; } = default!;
}

public class UserUpdateResponse : ResponseBase
{
    [JsonProperty("result")]
    public UserUpdate Result { get; set; } = default!;
}

/// <summary>
/// Uses the same JSON keys as UserInfo in the user search reply but lacks role_name, organize_nm
/// and remarks, so mapping it onto UserInfo leaves those fields empty.
/// </summary>
public class UserUpdate
{
    /// <summary>
    /// ユーザーID
    /// </summary>
    [JsonProperty("user_id")]
    public string UserId { get; set; } = default!;

    /// <summary>
    /// 部署名
    /// </summary>
    [JsonProperty("division_nm")]
    public string Division { get; set; } = default!;

    /// <summary>
    /// 氏名
    /// </summary>
    [JsonProperty("name_nm")]
    public string Name { get; set; } = default!;

    /// <summary>
    /// アカウント種別
    /// </summary>
    [JsonProperty("role")]
    public UserRole? Role { get; set; } = default!;

    /// <summary>
    /// メールアドレス
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; } = default!;

    /// <summary>
    /// 携帯番号
    /// </summary>
    [JsonProperty("pin_code")]
    public string PinCode { get; set; } = default!;

    /// <summary>
    /// 業務グループで入力された文字列
    /// </summary>
    [JsonProperty("user_group")]
    public string? UserGroup { get; set; } = default!;
}
