using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads any choice EnumHelper.TryParse accepts, but writes only Get or Edit as numeric
/// text; null goes out as JSON null.
/// </summary>
public class OperationTypeNullableConverter : JsonConverter<OperationType?>
{
    public override OperationType? ReadJson(JsonReader reader, Type objectType, OperationType? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<OperationType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, OperationType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is OperationType.Get or OperationType.Edit)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Values outside the two listed members fail serialization rather than sending an unlisted
        // number.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
