/*
 * Account and token data bound from JSON: access and refresh tokens with an optional expiry, user,
 * plan and time zone strings, and a set of enum flags.
 */
using Newtonsoft.Json;
using System;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class Result
{
    [JsonProperty("access_token")]
    public string AccessToken { get; set; }

    [JsonProperty("expiration_date")]
    public DateTime? ExpirationDate { get; set; }

    [JsonProperty("user_id")]
    public string UserId { get; set; }

    [JsonProperty("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonProperty("name_nm")]
    public string NameNm { get; set; }

    [JsonProperty("plan_id")]
    public string PlanId { get; set; }

    [JsonProperty("plan_name")]
    public string PlanName { get; set; }

    /// <summary>
    /// The enum flags from here down are non-nullable, so a missing key leaves each at its enum's
    /// zero value.
    /// </summary>
    [JsonProperty("is_auth_email")]
    public Enums.IsAuthEmail IsAuthEmail { get; set; }

    [JsonProperty("is_auto_link_document")]
    public Enums.IsAutoLinkDocument IsAutoLinkDocument { get; set; }

    /// <summary>
    /// The JSON key is matched exactly as written and differs from the property name; changing
    /// either side of this mapping breaks the binding.
    /// </summary>
    [JsonProperty("is_sync_doucment")]
    public Enums.IsSyncDocument IsSyncedDocuments { get; set; }

    [JsonProperty("is_password_expired")]
    public Enums.PasswordExpired PasswordExpired { get; set; }

    [JsonProperty("is_deletable_account")]
    public Enums.IsDeletableAccount IsDeletableAccount { get; set; }

    [JsonProperty("is_two_factor_auth")]
    public Enums.IsTwoFactorAuth IsTwoFactorAuth { get; set; }

    [JsonProperty("timezone")]
    public string TimeZone { get; set; }
}
