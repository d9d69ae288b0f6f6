/*
 * Managed flag: No is 0, Yes is 1, No being the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsManaged
    {
        No = 0,
        Yes = 1,
    }
}
