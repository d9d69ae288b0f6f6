/*
 * Converts the nullable driver-licence check state for JSON. EnumHelper.TryParse receives the
 * token's text on the way in. On the way out, null is written as the Incomplete code, so the field
 * is always the Incomplete or Completed code as a string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 運転免許照合済みかを文字列(Null許可)の変換クラス
    /// </summary>
    public class IsDriverLicenseCheckedNullableConverter : JsonConverter<IsDriverLicenseChecked?>
    {
        public override IsDriverLicenseChecked? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsDriverLicenseChecked? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The token value is stringified, or stays null for a JSON null, before parsing;
            // existingValue is ignored.
            return EnumHelper.TryParse<IsDriverLicenseChecked>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsDriverLicenseChecked? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Sending Incomplete's code for null makes an unset state look the same as an
                // explicit Incomplete.
                writer.WriteValue(IsDriverLicenseChecked.Incomplete.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsDriverLicenseChecked.Incomplete:
                case IsDriverLicenseChecked.Completed:
                    // ToString("d") emits the underlying integer as a quoted string.
                    writer.WriteValue(((IsDriverLicenseChecked)value).ToString("d"));
                    return;
                default:
                    // Unlisted values stop serialization with this exception.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
