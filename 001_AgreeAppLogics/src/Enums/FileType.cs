/*
 * None is zero, so an unset FileType reads as None.
 */
namespace AgreeApp.Logics.Enums;

public enum FileType
{
    None = 0,
    ImageFile = 1,
    PdfFile = 2
}
