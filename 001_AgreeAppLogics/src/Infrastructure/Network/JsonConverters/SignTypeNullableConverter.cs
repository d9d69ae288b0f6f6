/*
 * Maps nullable sign types for Newtonsoft.Json: ReadJson parses the token text through EnumHelper,
 * and WriteJson checks a numeric range before writing.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the sign type leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SignTypeNullableConverter : JsonConverter<SignType?>
{
    public override SignType? ReadJson(JsonReader reader, Type objectType, SignType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SignType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // The check is by underlying value, so every value from RealSeal up to FaceToFace passes,
        // even one in between that names no member; values outside the range throw below.
        if (value is >= SignType.RealSeal and <= SignType.FaceToFace)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
