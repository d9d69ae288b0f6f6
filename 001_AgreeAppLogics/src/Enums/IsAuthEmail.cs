/*
 * Email authentication state as an integer: 0 unauthenticated, 1 authenticated.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsAuthEmail
    {
        Unauthenticated = 0,
        Authenticated = 1
    }
}
