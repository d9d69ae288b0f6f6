namespace AgreeApp.Logics.Enums;

/// <summary>
/// Server codes of a signer group's operation result, grouped as in Constant: accepted up to 22,
/// rejected 40 to 45, signed 61 to 67.
/// </summary>
public enum SignerGroupOperationResult
{
    Accepted = 9,
    Accepted_TemporarilyAccepted = 10,
    Accepted_Rejected = 11,
    Accepted_Unopened = 12,
    Accepted_Unviewed = 13,
    BeforeRequesting = 14,
    ChangeSigner_CK = 15,
    ChangeSigner_WF = 16,
    ChangeSigner_CB = 17,
    Reserved18 = 18,
    Reserved19 = 19,
    Reserved20 = 20,
    Reserved21 = 21,
    Reserved22 = 22,
    Rejected = 40,
    Rejected_Unopened = 41,
    Rejected_Unviewed = 42,
    Reserved43 = 43,
    Reserved44 = 44,
    Reserved45 = 45,
    Signed = 61,
    Reserved62 = 62,
    Reserved63 = 63,
    Reserved64 = 64,
    Reserved66 = 66,
    Reserved67 = 67,
}
