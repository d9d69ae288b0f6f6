/*
 * Five kinds numbered 1 to 5, so the default zero is none of them.
 */
namespace AgreeApp.Logics.Enums;

// Type document
public enum DocumentType
{
    Self = 1,
    RealSeal = 2,
    ContractSeal = 3,
    Confirm = 4,
    MyNumber = 5
}
