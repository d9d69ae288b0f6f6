/*
 * Translates FolderState values to and from the numeric text codes used in JSON payloads. ReadJson
 * delegates parsing of the token text to EnumHelper.TryParse, and WriteJson serializes the two
 * known states.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters
{
    /// <summary>
    /// フォルダ状態区分を文字列(Null許可)の変換クラス
    /// </summary>
    public class FolderStateNullableConverter : JsonConverter<FolderState?>
    {
        public override FolderState? ReadJson(JsonReader reader, Type objectType, [AllowNull] FolderState? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The token value, converted to a string or left null, is the only input;
            // hasExistingValue and existingValue are not read.
            return EnumHelper.TryParse<FolderState>(reader.Value?.ToString());
        }

        /// <summary>
        /// Null stays null on the wire; only Default and NotDefault are written, anything else throws.
        /// </summary>
        public override void WriteJson(JsonWriter writer, [AllowNull] FolderState? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            switch (value)
            {
                case FolderState.Default:
                case FolderState.NotDefault:
                    // ToString("d") turns the member into its underlying integer as text, so the
                    // JSON carries, for example, "1" rather than "NotDefault".
                    writer.WriteValue(((FolderState)value).ToString("d"));
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
