/*
 * Signer states numbered 1 to 5, so the default zero matches none.
 */
namespace AgreeApp.Logics.Enums;

public enum EnvelopeSignerStatus
{
    BeforeRequesting = 1,
    Unopened = 2,
    Opened = 3,
    Signed = 4,
    Rejected = 5,
}
