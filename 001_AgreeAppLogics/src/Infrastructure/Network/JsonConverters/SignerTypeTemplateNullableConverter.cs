/*
 * Converts the nullable template signer type for Newtonsoft.Json, reading through EnumHelper and
 * writing only InHouse or CounterParty as their numeric text.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template signer type leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SignerTypeTemplateNullableConverter : JsonConverter<SignerTypeTemplate?>
{
    public override SignerTypeTemplate? ReadJson(JsonReader reader, Type objectType, SignerTypeTemplate? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // The parsed result is returned directly, so a null from TryParse leaves the property null
        // rather than keeping existingValue.
        return EnumHelper.TryParse<SignerTypeTemplate>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignerTypeTemplate? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is SignerTypeTemplate.InHouse or SignerTypeTemplate.CounterParty)
        {
            // Written as a string of digits by "d"; a member with value 1 becomes "1".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
