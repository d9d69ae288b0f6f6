/*
 * Handles the nullable setting for whether the driver-licence check is used. Reading parses the
 * token's text with EnumHelper.TryParse. Writing replaces null with the NoRequired code, so output
 * is always the NoRequired or Required code as a string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 運転免許照合利用有無を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsDriverLicenseCheckUseNullableConverter : JsonConverter<IsDriverLicenseCheckUse?>
    {
        public override IsDriverLicenseCheckUse? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsDriverLicenseCheckUse? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The existing value and hasExistingValue do not affect the result; only the token
            // text is parsed.
            return EnumHelper.TryParse<IsDriverLicenseCheckUse>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsDriverLicenseCheckUse? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // A null and an explicit NoRequired are serialized identically.
                writer.WriteValue(IsDriverLicenseCheckUse.NoRequired.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsDriverLicenseCheckUse.NoRequired:
                case IsDriverLicenseCheckUse.Required:
                    // The nullable is cast to the enum after the null check, and ToString("d")
                    // writes its integer as text.
                    writer.WriteValue(((IsDriverLicenseCheckUse)value).ToString("d"));
                    return;
                default:
                    // Any other value, such as an out-of-range integer cast, throws.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
