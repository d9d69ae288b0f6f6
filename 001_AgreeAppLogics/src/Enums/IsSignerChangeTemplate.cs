/*
 * Whether the template allows a signer change: 0 not allowed, 1 allowed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSignerChangeTemplate
    {

        NotAllow = 0,
        Allow = 1,
    }
}
