/*
 * Signer-change mail switch using 1 and 2; the default value 0 matches neither.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSendMailSignerChange
    {
        DoNotSend = 2,
        Send = 1,
    }
}
