/*
 * Refit body serializer built on Newtonsoft.Json. It writes requests as UTF-8 application/json
 * text and reads responses straight from the stream. The settings are resolved once, on first use:
 * the settings passed in, otherwise JsonConvert.DefaultSettings, otherwise new defaults.
 */
using Newtonsoft.Json;
using Refit;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.Infrastructure.Network.Refit;

/// <summary>
/// Never throws on reading: any read or parse failure yields an object built from "{}", or the type's default if "{}" cannot be parsed into it.
/// </summary>
public class SafeJsonContentSerializer : IHttpContentSerializer
{
    private readonly Lazy<JsonSerializerSettings> jsonSerializerSettings;

    public SafeJsonContentSerializer() : this(null)
    {
    }

    public SafeJsonContentSerializer(JsonSerializerSettings jsonSerializerSettings)
    {
        // Lazy, so JsonConvert.DefaultSettings is read on first serialization rather than at
        // construction.
        this.jsonSerializerSettings = new Lazy<JsonSerializerSettings>(() =>
            jsonSerializerSettings ?? JsonConvert.DefaultSettings?.Invoke() ?? new JsonSerializerSettings());
    }

    public HttpContent ToHttpContent<T>(T item)
    {
        return new StringContent(JsonConvert.SerializeObject(item, jsonSerializerSettings.Value), Encoding.UTF8, "application/json");
    }

    public async Task<T> FromHttpContentAsync<T>(HttpContent content, CancellationToken cancellationToken = default)
    {
        try
        {
            var serializer = JsonSerializer.Create(jsonSerializerSettings.Value);

            using (var stream = await content.ReadAsStreamAsync().ConfigureAwait(false))
            using (var reader = new StreamReader(stream))
            using (var jsonReader = new JsonTextReader(reader))
            {
                return serializer.Deserialize<T>(jsonReader);
            }
        }
        catch (Exception e)
        {
            // The fallback is parsed with JsonConvert's default settings, not the configured ones.
            // For reference types that cannot be parsed from "{}", the result is null.
            T defaultValue;
            try
            {
                defaultValue = JsonConvert.DeserializeObject<T>("{}");
            }
            catch (Exception)
            {
                defaultValue = default;
            }
            (defaultValue as ResponseBase)?.OnError(e);
            return defaultValue;
        }
    }


    /// <summary>
    /// Returns the CLR property name unchanged, or null for a null property.
    /// </summary>
    public string GetFieldNameForProperty(PropertyInfo propertyInfo)
    {
        if (propertyInfo == null)
            return null;

        return propertyInfo.Name;
    }
}
