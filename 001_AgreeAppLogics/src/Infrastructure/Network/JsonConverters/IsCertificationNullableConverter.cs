/*
 * Serializes the nullable IsCertification flag of an envelope as a numeric code string. Incoming
 * text is handed to EnumHelper.TryParse. Outgoing nulls are written as the NotSpecified code, so
 * the JSON holds the NotSpecified or Specified code rather than null.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒 一括認証要否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsCertificationNullableConverter : JsonConverter<IsCertification?>
    {
        public override IsCertification? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsCertification? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Only the current token's text feeds TryParse; existingValue and hasExistingValue are
            // unused.
            return EnumHelper.TryParse<IsCertification>(reader.Value?.ToString());
        }

        public override void WriteJson(JsonWriter writer, [AllowNull] IsCertification? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                // Because null is written with the same code as an explicit NotSpecified, the two
                // are identical on the wire.
                writer.WriteValue(IsCertification.NotSpecified.ToString("d"));
                return;
            }
            switch (value)
            {
                case IsCertification.NotSpecified:
                case IsCertification.Specified:
                    writer.WriteValue(((IsCertification)value).ToString("d"));
                    return;
                default:
                    // Values outside the two members throw instead of being written.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
