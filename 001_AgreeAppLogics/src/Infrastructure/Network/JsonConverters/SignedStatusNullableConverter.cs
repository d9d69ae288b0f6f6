/*
 * Maps nullable signed statuses for Newtonsoft.Json: reading takes whatever EnumHelper gives for
 * the token text, while writing allows five members and throws on the rest.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the signed status leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SignedStatusNullableConverter : JsonConverter<SignedStatus?>
{
    public override SignedStatus? ReadJson(JsonReader reader, Type objectType, SignedStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // Value is the raw token, so a JSON number and a numeric string both reach TryParse as
        // text, for example 3 and "3" both as "3".
        return EnumHelper.TryParse<SignedStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignedStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Members outside this list, or an integer cast to the enum that names no member, fall
        // through to the throw.
        if (value is SignedStatus.WorkflowRejected
            or SignedStatus.Unopened
            or SignedStatus.OpenedButUnsigned
            or SignedStatus.EnvelopeSignRejected
            or SignedStatus.Signed)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
