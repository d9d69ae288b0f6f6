/*
 * Serializes the nullable IsManaged flag for the acknowledgement-seal setting as a numeric code
 * string. Reading delegates to EnumHelper.TryParse on the token text. Writing maps null to the No
 * code, so only the No and Yes codes are ever written.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 認印管理有無を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsManagedNullableConverter : JsonConverter<IsManaged?>
    {
        public override IsManaged? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsManaged? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Only the current token's text is parsed; existingValue is not used.
            return EnumHelper.TryParse<IsManaged>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsManaged? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Null and an explicit No produce the same output string.
                writer.WriteValue(IsManaged.No.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsManaged.No:
                case IsManaged.Yes:
                    // The underlying integer is written as text through ToString("d").
                    writer.WriteValue(((IsManaged)value).ToString("d"));
                    return;
                default:
                    // Values outside No and Yes throw.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }

 

}
