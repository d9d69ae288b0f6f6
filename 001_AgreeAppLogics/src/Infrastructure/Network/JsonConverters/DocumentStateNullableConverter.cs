/*
 * Maps a nullable DocumentState to and from JSON. It parses the token text with
 * EnumHelper.TryParse and writes only CorrespondenceRequired, Completed, Suspended or Requesting,
 * as numbers in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// 문서 작성 상태 코드 Nullable 변환
/// </summary>
public class DocumentStateNullableConverter : JsonConverter<DocumentState?>
{
    public override DocumentState? ReadJson(JsonReader reader, Type objectType, DocumentState? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<DocumentState>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DocumentState? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is DocumentState.CorrespondenceRequired or
            DocumentState.Completed or
            DocumentState.Suspended or
            DocumentState.Requesting)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        // Any other value, such as an undefined number cast to DocumentState, throws rather than
        // being written.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
