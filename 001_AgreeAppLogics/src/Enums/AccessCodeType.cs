/*
 * Codes spaced by ten, matching DownloadCodeType member for member.
 */
namespace AgreeApp.Logics.Enums;

public enum AccessCodeType
{
    NotSet = 10,
    SenderOwnSetting = 20,
    SMSAutoIssuance = 30,
}
