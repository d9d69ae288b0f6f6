/*
 * Six user roles numbered 1 to 6; the default 0 names no role.
 */
namespace AgreeApp.Logics.Enums
{
    public enum UserRole
    {
        Manager = 1,
        ManagerAndSigner = 2,
        DocsManager = 3,
        DocsManagerAndSigner = 4,
        DocsViewer = 5,
        Signer = 6,
    }
}
