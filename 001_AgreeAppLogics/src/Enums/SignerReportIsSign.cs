/*
 * Signer report mode: 0 skips the signature and timestamp, 1 executes both.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignerReportIsSign
    {
        DoNotExecuteSignatureAndTimeStamp = 0,
        ExecteSignatureAndTimeStamp = 1,
    }
}
