/*
 * Whether a signer is specified: 0 not specified, 1 specified.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSigner
    {
        NotSpecify = 0,
        Specify = 1,
    }
}
