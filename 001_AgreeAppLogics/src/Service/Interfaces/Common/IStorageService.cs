namespace AgreeApp.Logics.Service.Interfaces.Common;

/// <summary>
/// Preferences (plain JSON values) and secure storage, as StorageService implements them.
/// </summary>
public interface IStorageService
{
    Task<T> GetAsync<T>(string key);
    Task<T> GetOrCreateAsync<T>(string key, T defaultValue = default);
    Task SetAsync<T>(string key, T value);
    bool Remove(string key);
    bool HasKey(string key);
    Task<T> GetSecureAsync<T>(string key);
    Task<T> GetSecureOrCreateAsync<T>(string key, T defaultValue);
    Task SetSecureAsync<T>(string key, T value);
    bool RemoveSecure(string key);
    void RemoveAllSecure();
    Task MigrateDataStorage();
}
