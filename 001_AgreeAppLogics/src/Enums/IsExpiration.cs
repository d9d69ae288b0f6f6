/*
 * Expiration state: 0 not expired, 1 expired; NotExpired is the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsExpiration
    {
        NotExpired = 0,
        Expired = 1,
    }
}
