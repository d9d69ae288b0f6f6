/*
 * Stages run 0 to 3, then Deleted is 88 and Signed is 99; the default is Unregistered.
 */
namespace AgreeApp.Logics.Enums;

public enum DocumentFlowStatus
{
    Unregistered = 0,
    RegistrationOnly = 1,
    UntilDocumentInformationRegistration = 2,
    UntilSigaturePositionRegistration = 3,
    Deleted = 88,
    Signed = 99
}
