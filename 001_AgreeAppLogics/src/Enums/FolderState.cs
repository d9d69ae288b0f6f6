/*
 * Zero is NotDefault, so an unset value means the folder is not the default.
 */
namespace AgreeApp.Logics.Enums;

public enum FolderState
{
    NotDefault = 0,
    Default = 1
}
