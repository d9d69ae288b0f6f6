/*
 * Converts the nullable email-authentication flag for JSON. Reading goes through
 * EnumHelper.TryParse on the token text. When writing, a null is replaced by the Unauthenticated
 * code, so the JSON never carries null for this field.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// メールアドレス認証済を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsAuthEmailNullableConverter : JsonConverter<IsAuthEmail?>
    {
        public override IsAuthEmail? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsAuthEmail? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Only the current token's text decides the result; existingValue is not consulted.
            return EnumHelper.TryParse<IsAuthEmail>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsAuthEmail? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Because null is sent as the same string as an explicit Unauthenticated, the
                // receiver cannot tell the two apart.
                writer.WriteValue(IsAuthEmail.Unauthenticated.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsAuthEmail.Unauthenticated:
                case IsAuthEmail.Authenticated:
                    writer.WriteValue(((IsAuthEmail)value).ToString("d"));
                    return;
                default:
                    // A value outside Unauthenticated and Authenticated stops serialization.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
