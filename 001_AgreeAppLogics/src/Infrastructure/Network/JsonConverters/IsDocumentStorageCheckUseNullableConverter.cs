/*
 * Serializes the nullable IsDocumentStorage setting. ReadJson hands the token's text to
 * EnumHelper.TryParse. WriteJson keeps null as JSON null and writes No or Yes as their numeric
 * codes in string form.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 文書本体保存利用可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsDocumentStorageCheckUseNullableConverter : JsonConverter<IsDocumentStorage?>
    {
        public override IsDocumentStorage? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsDocumentStorage? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // existingValue is ignored; only the current token's text is parsed.
            return EnumHelper.TryParse<IsDocumentStorage>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsDocumentStorage? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Unlike converters that substitute No, this one leaves the field unset by writing
                // null.
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case IsDocumentStorage.No:
                case IsDocumentStorage.Yes:
                    // The cast is safe because null has already returned above.
                    writer.WriteValue(((IsDocumentStorage)value).ToString("d"));
                    return;
                default:
                    // Undefined values cast to the enum throw here.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
