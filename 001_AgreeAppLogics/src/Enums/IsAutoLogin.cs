/*
 * Login mode code: 0 normal login, 1 automatic login.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsAutoLogin
    {
        Normal = 0,
        AutoLogin = 1
    }
}
