using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Converts IsSigner? to and from the digit string of its underlying number.
/// </summary>
public class IsSignerNullableConverter : JsonConverter<IsSigner?>
{
    public override IsSigner? ReadJson(JsonReader reader, Type objectType, IsSigner? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsSigner>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSigner? value, JsonSerializer serializer)
    {
        // Null is written as JSON null, so an unknown role is not reported as NotSpecify.
        if (!value.HasValue)
        {
            writer.WriteNull();
            return;
        }
        if (value is IsSigner.NotSpecify or IsSigner.Specify)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Throws for any value other than NotSpecify or Specify.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
