/*
 * Zero is NotKeepLogin, so an unset value keeps no login.
 */
namespace AgreeApp.Logics.Enums;

public enum InPersonKeepLogin
{
    NotKeepLogin = 0,
    KeepLogin = 1,
}
