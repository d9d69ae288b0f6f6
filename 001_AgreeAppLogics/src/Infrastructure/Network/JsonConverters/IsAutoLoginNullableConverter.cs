/*
 * Converts the nullable auto-login state of a mail link. Reading parses the token text with
 * EnumHelper.TryParse. Writing substitutes the Normal code for null, so the field is always sent
 * as one of two numeric code strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// メールリンクの自動ログイン状態を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsAutoLoginNullableConverter : JsonConverter<IsAutoLogin?>
    {
        public override IsAutoLogin? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsAutoLogin? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The token's value is stringified, or left null, before parsing, and existingValue
            // plays no part.
            return EnumHelper.TryParse<IsAutoLogin>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsAutoLogin? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // This substitution means a serialized null is indistinguishable from an explicit
                // Normal.
                writer.WriteValue(IsAutoLogin.Normal.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsAutoLogin.Normal:
                case IsAutoLogin.AutoLogin:
                    writer.WriteValue(((IsAutoLogin)value).ToString("d"));
                    return;
                default:
                    // Any value other than Normal or AutoLogin aborts serialization.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
