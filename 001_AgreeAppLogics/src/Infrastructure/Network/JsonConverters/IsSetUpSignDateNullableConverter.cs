/*
 * Converts nullable IsSetUpSignDate for Newtonsoft.Json. Reading hands the token text to
 * EnumHelper.TryParse, and writing emits JSON null, or NoSetting or Setting as a numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSetUpSignDateNullableConverter : JsonConverter<IsSetUpSignDate?>
{
    public override IsSetUpSignDate? ReadJson(JsonReader reader, Type objectType, IsSetUpSignDate? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // For a JSON null token, reader.Value is null and TryParse receives null.
        return EnumHelper.TryParse<IsSetUpSignDate>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSetUpSignDate? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // No value gives JSON null rather than NoSetting.
            writer.WriteNull();
            return;
        }
        if (value is IsSetUpSignDate.NoSetting or IsSetUpSignDate.Setting)
        {
            // "d" writes the member's number as text instead of its name.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only NoSetting or Setting are written; anything else throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
