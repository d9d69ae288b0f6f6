/*
 * Handles nullable IsWorkflowSetting for Newtonsoft.Json. EnumHelper.TryParse parses the token
 * text on read, and writing emits JSON null, or NotSetting or Setting as a numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsWorkflowSettingNullableConverter : JsonConverter<IsWorkflowSetting?>
{
    public override IsWorkflowSetting? ReadJson(JsonReader reader, Type objectType, IsWorkflowSetting? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // TryParse receives the token's string form, so a JSON number 0 arrives as "0" and a JSON
        // null arrives as null.
        return EnumHelper.TryParse<IsWorkflowSetting>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsWorkflowSetting? value, JsonSerializer serializer)
    {
        // A missing value is sent as JSON null, not as NotSetting.
        if (!value.HasValue)
        {
            writer.WriteNull();
            return;
        }
        if (value is IsWorkflowSetting.NotSetting or IsWorkflowSetting.Setting)
        {
            // Format "d" writes the underlying number, not the name, as a JSON string.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Any value outside NotSetting or Setting throws ArgumentOutOfRangeException.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
