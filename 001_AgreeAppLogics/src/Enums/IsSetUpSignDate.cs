/*
 * Sign-date setup flag: 0 no setting, 1 setting.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSetUpSignDate
    {
        NoSetting = 0,
        Setting = 1,
    }
}
