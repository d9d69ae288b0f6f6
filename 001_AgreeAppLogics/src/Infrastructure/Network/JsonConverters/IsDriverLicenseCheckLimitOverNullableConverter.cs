/*
 * Converts the nullable flag for exceeding the age limit in the driver-licence check. Token text
 * is parsed by EnumHelper.TryParse. When writing, null becomes the No code, so the JSON always
 * carries the No or Yes code as a string, never null.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 運転免許照合年齢上限超え可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsDriverLicenseCheckLimitOverNullableConverter : JsonConverter<IsDriverLicenseCheckLimitOver?>
    {
        public override IsDriverLicenseCheckLimitOver? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsDriverLicenseCheckLimitOver? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Both numeric and string tokens are stringified before parsing, so either form
            // reaches TryParse as the same text.
            return EnumHelper.TryParse<IsDriverLicenseCheckLimitOver>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsDriverLicenseCheckLimitOver? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Because null and an explicit No write the same string, the null case cannot be
                // recovered from the output.
                writer.WriteValue(IsDriverLicenseCheckLimitOver.No.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsDriverLicenseCheckLimitOver.No:
                case IsDriverLicenseCheckLimitOver.Yes:
                    // Writes the member's underlying integer as quoted text through ToString("d").
                    writer.WriteValue(((IsDriverLicenseCheckLimitOver)value).ToString("d"));
                    return;
                default:
                    // A value matching neither case aborts serialization.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
