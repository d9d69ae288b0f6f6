/*
 * Sign field requirement: Requried is 1, NotRequried is 0 and therefore the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignFieldRequried
    {
        Requried = 1,
        NotRequried = 0,
    }
}
