/*
 * Converts nullable IsSyncDocument for Newtonsoft.Json, with EnumHelper.TryParse on read and
 * NotSynced or Synced written as numeric strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSyncedDocumentNullableConverter : JsonConverter<IsSyncDocument?>
{
    public override IsSyncDocument? ReadJson(JsonReader reader, Type objectType, IsSyncDocument? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON number token such as 1 reaches TryParse as the string "1". A JSON null reaches it
        // as null.
        return EnumHelper.TryParse<IsSyncDocument>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSyncDocument? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is sent as NotSynced, the same text as an explicit NotSynced.
            writer.WriteValue(IsSyncDocument.NotSynced.ToString("d"));
            return;
        }
        if (value is IsSyncDocument.NotSynced or IsSyncDocument.Synced)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Any other value throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
