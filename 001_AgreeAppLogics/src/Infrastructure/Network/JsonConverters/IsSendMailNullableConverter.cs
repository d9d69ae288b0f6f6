/*
 * Converts nullable IsSendMail for Newtonsoft.Json, with EnumHelper.TryParse on read and
 * NotSendMail or SendMail written as numeric strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSendMailNullableConverter : JsonConverter<IsSendMail?>
{
    public override IsSendMail? ReadJson(JsonReader reader, Type objectType, IsSendMail? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null token gives TryParse null. Any other token is passed in its string form, so
        // a JSON number 1 arrives as "1".
        return EnumHelper.TryParse<IsSendMail>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSendMail? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is written as NotSendMail.
            writer.WriteValue(IsSendMail.NotSendMail.ToString("d"));
            return;
        }
        if (value is IsSendMail.NotSendMail or IsSendMail.SendMail)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
