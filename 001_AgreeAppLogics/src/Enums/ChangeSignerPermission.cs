/*
 * Two-way flag valued 1 and 2, so the default zero matches neither.
 */
namespace AgreeApp.Logics.Enums;

public enum ChangeSignerPermission
{
    Allow = 1,
    DoNotAllow = 2,
}
