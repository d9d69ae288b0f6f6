/*
 * Zero is NotRestrictHandwrite, so an unset value leaves handwriting unrestricted.
 */
namespace AgreeApp.Logics.Enums;

public enum InPersonRestrictHandwrite
{
    NotRestrictHandwrite = 0,
    RestrictHandwrite = 1,
}
