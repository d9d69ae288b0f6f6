/*
 * Sign image source codes 5 and 6; every other number is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignImageType
    {
        UserRegistered = 5,
        ThisTimeOnly = 6,
    }
}
