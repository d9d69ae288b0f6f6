/*
 * Values skip 3 to 5, so casting any of those yields no named member.
 */
namespace AgreeApp.Logics.Enums;

public enum EnvelopeSignInfoFieldType
{
    AdditionalSignature = 0,
    FreeText = 1,
    Checkbox = 2,
    Date = 6
}
