/*
 * Device used to sign an envelope: 0 not a smartphone, 1 smartphone.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSpEnvelopeSign
    {
        NotASmartPhone = 0,
        SmartPhone = 1,
    }
}
