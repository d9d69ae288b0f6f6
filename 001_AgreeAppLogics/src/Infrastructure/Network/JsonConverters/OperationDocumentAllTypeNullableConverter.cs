using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Converts OperationDocumentAllType? to and from its digit string. AllowNull only marks the
/// parameters for nullable analysis; it does not change conversion behavior.
/// </summary>
public class OperationDocumentAllTypeNullableConverter : JsonConverter<OperationDocumentAllType?>
{
    public override OperationDocumentAllType? ReadJson(JsonReader reader, Type objectType, [System.Diagnostics.CodeAnalysis.AllowNull] OperationDocumentAllType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<OperationDocumentAllType>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, [System.Diagnostics.CodeAnalysis.AllowNull] OperationDocumentAllType? value, JsonSerializer serializer)
    {
        // Null stays JSON null; neither GetDocument nor GetSignedDocument is assumed.
        if (!value.HasValue)
        {
            writer.WriteNull();
            return;
        }
        if (value is OperationDocumentAllType.GetDocument or OperationDocumentAllType.GetSignedDocument)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only GetDocument or GetSignedDocument are written; any other number cast to the enum throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
