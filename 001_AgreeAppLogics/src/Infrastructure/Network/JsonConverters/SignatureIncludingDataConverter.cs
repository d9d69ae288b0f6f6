using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Absence goes out as JSON null; ReadJson then sees no value and returns null, so null
/// round-trips.
/// </summary>
public class SignatureIncludingDataConverter : JsonConverter<SignatureIncludingData?>
{
    public override SignatureIncludingData? ReadJson(JsonReader reader, Type objectType, SignatureIncludingData? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SignatureIncludingData>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignatureIncludingData? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null is kept rather than replaced by NotInclude, so the service can tell unset
            // apart.
            writer.WriteNull();
            return;
        }
        if (value is SignatureIncludingData.NotInclude or SignatureIncludingData.Include)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only NotInclude and Include are accepted; other values throw.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
