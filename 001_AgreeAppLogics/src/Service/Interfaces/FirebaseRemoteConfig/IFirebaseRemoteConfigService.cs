/*
 * Fetches and activates remote config, and reads typed values by key.
 */
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;

public interface IFirebaseRemoteConfigService
{
    Task<bool> FetchAndActivateAsync();
    Task<TInput> GetAsync<TInput>(string key);
}
