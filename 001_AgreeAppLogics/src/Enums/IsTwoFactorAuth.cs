/*
 * Whether two-factor authentication is needed: 0 not required, 1 required.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsTwoFactorAuth
    {
        NotRequired = 0,
        Required = 1,
    }
}
