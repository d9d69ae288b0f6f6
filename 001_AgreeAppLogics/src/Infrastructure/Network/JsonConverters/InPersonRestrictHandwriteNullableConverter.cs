/*
 * Converts the nullable in-person handwriting-restriction flag for JSON. Reading hands the token's
 * text to EnumHelper.TryParse. Writing emits JSON null for null and the decimal code of
 * NotRestrictHandwrite or RestrictHandwrite as a string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// リンクの対面サイン時の手書き制限可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class InPersonRestrictHandwriteNullableConverter : JsonConverter<InPersonRestrictHandwrite?>
    {
        public override InPersonRestrictHandwrite? ReadJson(JsonReader reader, Type objectType, [AllowNull] InPersonRestrictHandwrite? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // existingValue is not merged; the result comes solely from parsing the current
            // token's text.
            return EnumHelper.TryParse<InPersonRestrictHandwrite>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] InPersonRestrictHandwrite? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case InPersonRestrictHandwrite.NotRestrictHandwrite:
                case InPersonRestrictHandwrite.RestrictHandwrite:
                    // Writes the underlying integer as a quoted string via ToString("d").
                    writer.WriteValue(((InPersonRestrictHandwrite)value).ToString("d"));
                    return;
                default:
                    // Any value outside the two listed members triggers this exception instead of
                    // producing output.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
