/*
 * Maps a nullable PlatformType for Newtonsoft.Json: the token's raw value, as text, goes through
 * EnumHelper.TryParse, and writing accepts only Android and iOS, as quoted decimal numbers.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class PlatformTypeNullableConverter : JsonConverter<PlatformType?>
{
    public override PlatformType? ReadJson(JsonReader reader, Type objectType, PlatformType? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<PlatformType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, PlatformType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null becomes an empty JSON string rather than JSON null or a default platform.
            writer.WriteValue(string.Empty);
            return;
        }
        if (value is PlatformType.Android or PlatformType.iOS)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only Android and iOS are ever written.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
