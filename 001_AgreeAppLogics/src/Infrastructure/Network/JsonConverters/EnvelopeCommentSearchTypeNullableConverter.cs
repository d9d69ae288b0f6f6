/*
 * Maps a nullable EnvelopeCommentSearchType to and from JSON. Reading parses the token text via
 * EnumHelper.TryParse. Writing emits CommentsForSigner or DeclineComments as their decimal values
 * in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class EnvelopeCommentSearchTypeNullableConverter : JsonConverter<EnvelopeCommentSearchType?>
{
    public override EnvelopeCommentSearchType? ReadJson(JsonReader reader, Type objectType, EnvelopeCommentSearchType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<EnvelopeCommentSearchType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, EnvelopeCommentSearchType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null is written as the number of SearchType.GetListData, a member of a separate
            // enum, so this field is never JSON null on output.
            writer.WriteValue(SearchType.GetListData.ToString("d"));
            return;
        }

        // Only CommentsForSigner and DeclineComments are writable; any other value throws.
        if (value is EnvelopeCommentSearchType.CommentsForSigner
         or EnvelopeCommentSearchType.DeclineComments
            )
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
