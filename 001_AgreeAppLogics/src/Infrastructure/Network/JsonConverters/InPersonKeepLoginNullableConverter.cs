/*
 * Serializes the nullable flag that controls whether an in-person signing link keeps its login.
 * Both directions go through the enum's numeric code as text. Parsing is delegated to
 * EnumHelper.TryParse, while writing keeps a null as null rather than substituting a default.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// リンクの対面サイン用ログイン状態保存可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class InPersonKeepLoginNullableConverter : JsonConverter<InPersonKeepLogin?>
    {
        public override InPersonKeepLogin? ReadJson(JsonReader reader, Type objectType, [AllowNull] InPersonKeepLogin? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Whatever the token holds is stringified before parsing, so a numeric token and a
            // string token with the same digits reach TryParse as the same text.
            return EnumHelper.TryParse<InPersonKeepLogin>(reader.Value?.ToString());
        }

        /// <summary>
        /// Null is written as JSON null; only NotKeepLogin and KeepLogin map to numeric text codes.
        /// </summary>
        public override void WriteJson(JsonWriter writer, [AllowNull] InPersonKeepLogin? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case InPersonKeepLogin.NotKeepLogin:
                case InPersonKeepLogin.KeepLogin:
                    // The nullable is cast to the plain enum only after the null branch has
                    // returned, so the cast cannot fail here.
                    writer.WriteValue(((InPersonKeepLogin)value).ToString("d"));
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
