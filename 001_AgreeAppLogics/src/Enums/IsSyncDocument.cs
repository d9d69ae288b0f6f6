/*
 * Document sync state: 0 not synced, 1 synced.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSyncDocument
    {
        NotSynced = 0,
        Synced = 1,
    }
}
