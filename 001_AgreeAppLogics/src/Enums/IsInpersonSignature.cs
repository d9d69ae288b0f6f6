/*
 * In-person signature flag: No is 0, Yes is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsInpersonSignature
    {
        No = 0,
        Yes = 1,
    }
}
