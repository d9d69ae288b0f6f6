/*
 * Converts the nullable flag that asks an envelope list request to include a total count. Parsing
 * goes through EnumHelper.TryParse on the token's text. Writing emits only None, Include or null,
 * with the two members written as numeric code strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒一覧取得 件数取得を文字列(Null許可)の変換クラス
    /// </summary>
    public class IncludingTotalcountNullableConverter : JsonConverter<IncludingTotalcount?>
    {
        public override IncludingTotalcount? ReadJson(JsonReader reader, Type objectType, IncludingTotalcount? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The existing value and the hasExistingValue flag are ignored; only the token
            // currently under the reader decides the result.
            return EnumHelper.TryParse<IncludingTotalcount>(reader.Value?.ToString());
        }

        /// <summary>
        /// Null is sent as JSON null, so the request leaves the count choice unset instead of
        /// picking None.
        /// </summary>
        public override void WriteJson(JsonWriter writer, IncludingTotalcount? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case IncludingTotalcount.None:
                case IncludingTotalcount.Include:
                    // The code is written as a string, not a JSON number, because ToString("d")
                    // returns text.
                    writer.WriteValue(((IncludingTotalcount)value).ToString("d"));
                    return;
                default:
                    // Integers cast to IncludingTotalcount that match neither member cause
                    // serialization to fail here.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
