/*
 * Converts a nullable ReceiverDocumentSendingSetting for Newtonsoft.Json. Reading turns whatever
 * scalar the reader holds into text for EnumHelper.TryParse and ignores any existing value;
 * writing checks the value against the two known choices.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class ReceiverDocumentSendingSettingNullableConverter : JsonConverter<ReceiverDocumentSendingSetting?>
{
    public override ReceiverDocumentSendingSetting? ReadJson(JsonReader reader, Type objectType, ReceiverDocumentSendingSetting? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<ReceiverDocumentSendingSetting>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, ReceiverDocumentSendingSetting? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // An unset setting is written as Send, the same text an explicit Send produces, so the
            // two cannot be told apart afterwards.
            writer.WriteValue(ReceiverDocumentSendingSetting.Send.ToString("d"));
            return;
        }
        if (value is ReceiverDocumentSendingSetting.Send or ReceiverDocumentSendingSetting.DoNotSend)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only Send and DoNotSend are accepted; anything else throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
