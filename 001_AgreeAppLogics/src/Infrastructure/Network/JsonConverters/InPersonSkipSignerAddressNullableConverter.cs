/*
 * Reads and writes the nullable setting for skipping the signer address during in-person signing.
 * Incoming JSON text goes to EnumHelper.TryParse. Outgoing values are limited to the two listed
 * members or null, which keeps the payload to the numeric codes alone.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 対面サイン時の署名者アドレス省略可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class InPersonSkipSignerAddressNullableConverter : JsonConverter<InPersonSkipSignerAddress?>
    {
        public override InPersonSkipSignerAddress? ReadJson(JsonReader reader, Type objectType, [AllowNull] InPersonSkipSignerAddress? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null token gives a null Value, which the null-conditional call passes on as a
            // null string to TryParse.
            return EnumHelper.TryParse<InPersonSkipSignerAddress>(reader.Value?.ToString());
        }

        /// <summary>
        /// Null stays null; only NotSkipSignerAddress and SkipSignerAddress are written as numeric strings.
        /// </summary>
        public override void WriteJson(JsonWriter writer, [AllowNull] InPersonSkipSignerAddress? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case InPersonSkipSignerAddress.NotSkipSignerAddress:
                case InPersonSkipSignerAddress.SkipSignerAddress:
                    // ToString("d") gives the decimal form of the underlying value, so the member
                    // name never appears in the JSON.
                    writer.WriteValue(((InPersonSkipSignerAddress)value).ToString("d"));
                    return;
                default:
                    // A value cast from an out-of-range integer has no case above and aborts
                    // serialization.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
