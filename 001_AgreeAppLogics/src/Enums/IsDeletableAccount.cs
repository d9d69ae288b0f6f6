/*
 * Whether the account can be deleted: No is 0, Yes is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsDeletableAccount
    {
        No = 0,
        Yes = 1,
    }
}
