/*
 * Converts the nullable account-deletability flag for JSON. EnumHelper.TryParse interprets
 * incoming token text. On output, null is written as the No code, so every serialized value is the
 * No or Yes code as a string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// アカウント削除可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsDeletableAccountNullableConverter : JsonConverter<IsDeletableAccount?>
    {
        public override IsDeletableAccount? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsDeletableAccount? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The token is stringified, or left null, and parsed; existingValue is not read.
            return EnumHelper.TryParse<IsDeletableAccount>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsDeletableAccount? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Writing No's code for null means the receiver sees the same string as for an
                // explicit No.
                writer.WriteValue(IsDeletableAccount.No.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsDeletableAccount.No:
                case IsDeletableAccount.Yes:
                    // ToString("d") yields the decimal value of the member, written as quoted
                    // text.
                    writer.WriteValue(((IsDeletableAccount)value).ToString("d"));
                    return;
                default:
                    // A value outside No and Yes throws.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }

}
