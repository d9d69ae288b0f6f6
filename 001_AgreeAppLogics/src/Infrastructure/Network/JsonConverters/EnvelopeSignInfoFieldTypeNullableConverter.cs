/*
 * Handles a nullable EnvelopeSignInfoFieldType in both directions. Incoming token text is handed
 * to EnumHelper.TryParse. Outgoing, null becomes JSON null, and FreeText, AdditionalSignature,
 * Checkbox and Date are written as their numeric codes in string form.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒 署名フィールド種別を文字列(Null許可)の変換クラス
    /// </summary>
    public class EnvelopeSignInfoFieldTypeNullableConverter : JsonConverter<EnvelopeSignInfoFieldType?>
    {
        public override EnvelopeSignInfoFieldType? ReadJson(JsonReader reader, Type objectType, [AllowNull] EnvelopeSignInfoFieldType? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A null token reaches TryParse as null through the null-conditional call; the
            // existing value plays no part in the result.
            return EnumHelper.TryParse<EnvelopeSignInfoFieldType>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] EnvelopeSignInfoFieldType? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case EnvelopeSignInfoFieldType.FreeText:
                case EnvelopeSignInfoFieldType.AdditionalSignature:
                case EnvelopeSignInfoFieldType.Checkbox:
                case EnvelopeSignInfoFieldType.Date:
                    // WriteValue receives a string, so the code is quoted in the JSON rather than
                    // written as a number.
                    writer.WriteValue(((EnvelopeSignInfoFieldType)value).ToString("d"));
                    return;
                default:
                    // A value cast from an integer outside the four listed members stops
                    // serialization here.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
