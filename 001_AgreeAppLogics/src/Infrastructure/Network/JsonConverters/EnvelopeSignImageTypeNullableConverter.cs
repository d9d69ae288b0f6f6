/*
 * Maps a nullable EnvelopeSignImageType to and from JSON. Reading passes the token's text to
 * EnumHelper.TryParse. Writing sends null as JSON null and each of the five listed members as its
 * numeric code in string form, so a member whose underlying value is 3 goes out as "3".
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒 署名者画像種別を文字列(Null許可)の変換クラス
    /// </summary>
    public class EnvelopeSignImageTypeNullableConverter : JsonConverter<EnvelopeSignImageType?>
    {
        /// <summary>
        /// Turns the raw token into text, or null for a null token, and returns whatever
        /// EnumHelper.TryParse makes of it; existingValue is ignored, so a fresh value always
        /// replaces the old one.
        /// </summary>
        public override EnvelopeSignImageType? ReadJson(JsonReader reader, Type objectType, EnvelopeSignImageType? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return EnumHelper.TryParse<EnvelopeSignImageType>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, EnvelopeSignImageType? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case EnvelopeSignImageType.DefaultImage:
                case EnvelopeSignImageType.RegisterdImage:
                case EnvelopeSignImageType.BinaryDataImage:
                case EnvelopeSignImageType.UserRegisteredImage:
                case EnvelopeSignImageType.InvisibleSignatureImage:
                    // The cast unwraps the nullable, which is known to be non-null at this point;
                    // ToString("d") yields the underlying integer, so the member name never
                    // reaches the wire.
                    writer.WriteValue(((EnvelopeSignImageType)value).ToString("d"));
                    return;
                default:
                    // Any value not among the five cases, such as an integer cast to the enum,
                    // stops serialization with this exception.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
