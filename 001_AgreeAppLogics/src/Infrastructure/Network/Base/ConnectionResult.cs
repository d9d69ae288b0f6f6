/*
 * Connection outcomes with implicit numbers: Failed 0, Succeeded 1, Canceled 2.
 */
namespace AgreeApp.Logics.Infrastructure.Network.Base
{
    public enum ConnectionResult
    {
        Failed,
        Succeeded,
        Canceled,
    }
}
