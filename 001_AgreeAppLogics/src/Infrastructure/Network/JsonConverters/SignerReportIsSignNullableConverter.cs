/*
 * Converts the nullable signer report sign flag for Newtonsoft.Json: ReadJson delegates to
 * EnumHelper without using existingValue, and WriteJson writes null, one of two members as a
 * numeric string, or throws.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the signer report sign flag leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SignerReportIsSignNullableConverter : JsonConverter<SignerReportIsSign?>
{
    public override SignerReportIsSign? ReadJson(JsonReader reader, Type objectType, SignerReportIsSign? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SignerReportIsSign>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignerReportIsSign? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Only these two members are written; any other value, such as an integer cast that names
        // no member, reaches the ArgumentOutOfRangeException.
        if (value is SignerReportIsSign.DoNotExecuteSignatureAndTimeStamp or SignerReportIsSign.ExecteSignatureAndTimeStamp)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
