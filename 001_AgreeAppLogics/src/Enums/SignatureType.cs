/*
 * Signature field kinds 0 to 3: checkbox, free text, signature-and-seal, date.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignatureType
    {
        CheckBox = 0,
        FreeText = 1,
        SignatureAndSeal = 2,
        Date = 3,
    }
}
