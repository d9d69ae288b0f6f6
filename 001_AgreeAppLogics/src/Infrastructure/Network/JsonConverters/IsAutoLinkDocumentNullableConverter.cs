/*
 * Handles the nullable IsAutoLinkDocument setting in JSON. Token text is parsed by
 * EnumHelper.TryParse. On output, null is written as the AutomaticStorageOff code, so the JSON
 * always holds one of two numeric code strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 自動リンク起動可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsAutoLinkDocumentNullableConverter : JsonConverter<IsAutoLinkDocument?>
    {
        public override IsAutoLinkDocument? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsAutoLinkDocument? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A null token reaches TryParse as a null string, and the existing value is ignored.
            return EnumHelper.TryParse<IsAutoLinkDocument>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsAutoLinkDocument? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Null and an explicit AutomaticStorageOff produce identical output, so the null
                // case cannot be recovered downstream.
                writer.WriteValue(IsAutoLinkDocument.AutomaticStorageOff.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsAutoLinkDocument.AutomaticStorageOff:
                case IsAutoLinkDocument.AutomaticStorageOn:
                    writer.WriteValue(((IsAutoLinkDocument)value).ToString("d"));
                    return;
                default:
                    // Integers cast to the enum outside the two members throw rather than being
                    // written.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
