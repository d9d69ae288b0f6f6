/*
 * Two-valued flag for skipping the signer address: 0 keeps it, 1 skips it.
 */
namespace AgreeApp.Logics.Enums
{
    public enum InPersonSkipSignerAddress
    {
        NotSkipSignerAddress = 0,
        SkipSignerAddress = 1,
    }
}
