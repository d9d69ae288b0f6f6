/*
 * Maps nullable IsInvisibledSignature to and from JSON through Newtonsoft.Json. It parses with
 * EnumHelper.TryParse on read and writes NotInvisibleSignature or InvisibleSignature on write.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsInvisibledSignatureNullableConverter : JsonConverter<IsInvisibledSignature?>
{
    public override IsInvisibledSignature? ReadJson(JsonReader reader, Type objectType, IsInvisibledSignature? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsInvisibledSignature>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsInvisibledSignature? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // With no value, NotInvisibleSignature is written instead of JSON null.
            writer.WriteValue(IsInvisibledSignature.NotInvisibleSignature.ToString("d"));
            return;
        }
        if (value is IsInvisibledSignature.NotInvisibleSignature or IsInvisibledSignature.InvisibleSignature)
        {
            // Format "d" gives the member's underlying number as text, so the JSON holds a quoted
            // number rather than the member name.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
