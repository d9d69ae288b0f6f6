/*
 * Operation kind: Get is 1, Edit is 2; the default 0 is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum OperationType
    {
        Get = 1,
        Edit = 2,

    }
}
