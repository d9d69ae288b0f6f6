/*
 * Converts the nullable IsCompilation flag that governs the recipient breakdown request. Token
 * text is parsed through EnumHelper.TryParse. Output is either JSON null or the numeric code
 * string of WorkflowNotCompile or WorkflowDone.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// 封筒 受信者情報内訳情報取得可否を文字列(Null許可)の変換クラス
    /// </summary>
    public class IsCompilationNullableConverter : JsonConverter<IsCompilation?>
    {
        public override IsCompilation? ReadJson(JsonReader reader, Type objectType, [AllowNull] IsCompilation? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A numeric or string token becomes text before parsing, and a null token arrives as
            // null; the existing value is ignored.
            return EnumHelper.TryParse<IsCompilation>(reader.Value?.ToString());
        }

        /// <summary>
        /// Null is written as JSON null, leaving the breakdown choice unset instead of WorkflowNotCompile.
        /// </summary>
        public override void WriteJson(JsonWriter writer, [AllowNull] IsCompilation? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case IsCompilation.WorkflowNotCompile:
                case IsCompilation.WorkflowDone:
                    // ToString("d") produces the decimal form of the underlying integer, written
                    // as a quoted string.
                    writer.WriteValue(((IsCompilation)value).ToString("d"));
                    return;
                default:
                    // Values cast from integers matching neither member throw instead of producing
                    // output.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
