/*
 * Handles the nullable IsConfirmDocument setting of an envelope. Reading parses the token text
 * with EnumHelper.TryParse. Writing always emits a numeric code string and replaces null with the
 * NotConfirmDocument code.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒 文書内容公開控確認要否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsConfirmDocumentNullableConverter : JsonConverter<IsConfirmDocument?>
    {
        public override IsConfirmDocument? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsConfirmDocument? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The parse depends only on the current token; the existing property value is
            // discarded.
            return EnumHelper.TryParse<IsConfirmDocument>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsConfirmDocument? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // A null and an explicit NotConfirmDocument produce identical JSON, so the null
                // case is lost after writing.
                writer.WriteValue(IsConfirmDocument.NotConfirmDocument.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsConfirmDocument.NotConfirmDocument:
                case IsConfirmDocument.IsConfirmDocument:
                    // The underlying integer is written as text, so the JSON carries a quoted code
                    // rather than the member name.
                    writer.WriteValue(((IsConfirmDocument)value).ToString("d"));
                    return;
                default:
                    // Any unlisted value throws.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
