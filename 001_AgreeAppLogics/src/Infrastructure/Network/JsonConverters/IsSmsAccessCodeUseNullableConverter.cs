/*
 * Handles nullable IsSmsAccessCodeUse for Newtonsoft.Json. Reading parses the token text with
 * EnumHelper.TryParse, and writing emits JSON null, or No or Yes as digits.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSmsAccessCodeUseNullableConverter : JsonConverter<IsSmsAccessCodeUse?>
{
    public override IsSmsAccessCodeUse? ReadJson(JsonReader reader, Type objectType, IsSmsAccessCodeUse? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsSmsAccessCodeUse>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSmsAccessCodeUse? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null stays JSON null rather than being reported as No.
            writer.WriteNull();
            return;
        }
        if (value is IsSmsAccessCodeUse.No or IsSmsAccessCodeUse.Yes)
        {
            // ToString("d") produces the underlying number, which is written as a string.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Throws for values other than No or Yes.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
