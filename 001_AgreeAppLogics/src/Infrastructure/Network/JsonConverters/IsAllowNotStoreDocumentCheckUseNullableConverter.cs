/*
 * Serializes the nullable IsAllowNotStoreDocument setting as a numeric code string. ReadJson
 * relies on EnumHelper.TryParse for the token text. WriteJson passes null through as JSON null and
 * accepts only No and Yes.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 対面送信文書非保存可否利用を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsAllowNotStoreDocumentCheckUseNullableConverter : JsonConverter<IsAllowNotStoreDocument?>
    {
        public override IsAllowNotStoreDocument? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsAllowNotStoreDocument? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The token is stringified before parsing, so numeric and string JSON tokens are
            // handled the same way.
            return EnumHelper.TryParse<IsAllowNotStoreDocument>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsAllowNotStoreDocument? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Null is kept as null on the wire instead of being replaced by No.
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case IsAllowNotStoreDocument.No:
                case IsAllowNotStoreDocument.Yes:
                    // Emits the underlying integer of No or Yes as quoted text.
                    writer.WriteValue(((IsAllowNotStoreDocument)value).ToString("d"));
                    return;
                default:
                    // Any other value, such as an undefined integer cast to the enum, throws.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
