/*
 * Converts nullable IsExpiration values for Newtonsoft.Json. Reading passes the token's text to
 * EnumHelper.TryParse, and writing emits NotExpired or Expired as a numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsExpirationNullableConverter : JsonConverter<IsExpiration?>
{
    public override IsExpiration? ReadJson(JsonReader reader, Type objectType, IsExpiration? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsExpiration>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsExpiration? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is written as NotExpired, so it produces the same JSON as an explicit
            // NotExpired.
            writer.WriteValue(IsExpiration.NotExpired.ToString("d"));
            return;
        }
        if (value is IsExpiration.NotExpired or IsExpiration.Expired)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Any other value, such as a number cast to the enum, throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
