using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

/// <summary>
/// Each property is an optional filter, and null leaves that filter unset.
/// </summary>
public class UserSearchRequest : RequestBase
{
    /// <summary>
    /// ユーザーID
    /// </summary>
    [JsonProperty("user_id")]
    public string? UserId { get; set; }

    /// <summary>
    /// 本人確認の有無
    /// </summary>
    [JsonProperty("is_certification")]
    public IsCertification? IsCertification { get; set; }

    /// <summary>
    /// アカウント種別
    /// </summary>
    [JsonProperty("role_list")]
    public List<RoleType>? RoleList { get; set; }

    /// <summary>
    /// サイナー利用の有無
    /// </summary>
    [JsonProperty("is_signer")]
    public IsSigner? IsSigner { get; set; }
}

/// <summary>
/// Wraps one role so that role_list goes out as an array of objects, such as [{"role_type": ...}],
/// rather than bare values. Add one RoleType per role to match.
/// </summary>
public class RoleType
{
    /// <summary>
    /// アカウント種別
    /// </summary>
    [JsonProperty("role_type")]
    public UserRole? Role { get; set; }
}

/// <summary>
/// The users sit under result.user_info.
/// </summary>
public class UserSearchResponse : ResponseBase
{
    /// <summary>
    /// ユーザー情報リスト
    /// </summary>
    [JsonProperty("result")]
    public UserSearchResult Result { get; set; } = default!;
}

/// <summary>
/// ListUsers can be empty when no user matches the filters.
/// </summary>
public class UserSearchResult
{
    /// <summary>
    /// ユーザー情報
    /// </summary>
    [JsonProperty("user_info")]
    public List<UserInfo> ListUsers { get; set; } = default!;
}

/// <summary>
/// One user row. Role is the enum value and RoleName is the display text, and both come from the
/// server.
/// </summary>
public class UserInfo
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
    /// アカウント種別
    /// </summary>
    [JsonProperty("role_name")]
    public string RoleName { get; set; } = default!;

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

    /// <summary>
    /// グループ
    /// </summary>
    [JsonProperty("organize_nm")]
    public string OrganizeName { get; set; } = default!;

    /// <summary>
    /// リマークス 
    /// </summary>
    [JsonProperty("remarks")]
    public string? Remarks { get; set; } = default!;
}
