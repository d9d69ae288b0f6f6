/*
 * Handles nullable IsSendMailSignerChange for Newtonsoft.Json. The token text is parsed by
 * EnumHelper.TryParse, and Send or DoNotSend is written as a numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSendMailSignerChangeNullableConverter : JsonConverter<IsSendMailSignerChange?>
{
    public override IsSendMailSignerChange? ReadJson(JsonReader reader, Type objectType, IsSendMailSignerChange? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsSendMailSignerChange>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSendMailSignerChange? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null becomes DoNotSend, so no value and an explicit DoNotSend look the same in JSON.
            writer.WriteValue(IsSendMailSignerChange.DoNotSend.ToString("d"));
            return;
        }
        if (value is IsSendMailSignerChange.Send or IsSendMailSignerChange.DoNotSend)
        {
            // The digits come from ToString("d") and are written as a JSON string.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
