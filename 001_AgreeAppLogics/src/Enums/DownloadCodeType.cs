/*
 * Same members and values as AccessCodeType: 10, 20 and 30.
 */
namespace AgreeApp.Logics.Enums;

public enum DownloadCodeType
{
    NotSet = 10,
    SenderOwnSetting = 20,
    SMSAutoIssuance = 30,
}
