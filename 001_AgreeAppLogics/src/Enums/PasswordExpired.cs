/*
 * Password expiry state: 0 not expired, 1 expired.
 */
namespace AgreeApp.Logics.Enums
{
    public enum PasswordExpired
    {
        NotExpired = 0,
        Expired = 1,
    }
}
