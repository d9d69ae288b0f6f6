/*
 * Reads and writes nullable IsTsPdfDownload for Newtonsoft.Json. It parses the token text with
 * EnumHelper.TryParse and writes NotDownloadable or Downloadable as digits.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsTsPdfDownloadNullableConverter : JsonConverter<IsTsPdfDownload?>
{
    public override IsTsPdfDownload? ReadJson(JsonReader reader, Type objectType, IsTsPdfDownload? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsTsPdfDownload>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsTsPdfDownload? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // With no value, NotDownloadable is written rather than JSON null.
            writer.WriteValue(IsTsPdfDownload.NotDownloadable.ToString("d"));
            return;
        }
        if (value is IsTsPdfDownload.NotDownloadable or IsTsPdfDownload.Downloadable)
        {
            // "d" yields the underlying number, emitted as a JSON string.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Throws for values outside NotDownloadable and Downloadable.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
