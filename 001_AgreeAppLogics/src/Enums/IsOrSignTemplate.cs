/*
 * How template signatures combine: And is 0 and the default, Or is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsOrSignTemplate
    {
        And = 0,
        Or = 1,
    }
}
