/*
 * Converts nullable user roles for Newtonsoft.Json: reading parses the token text with EnumHelper,
 * and writing checks a range of underlying values.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the user role leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class UserRoleNullableConverter : JsonConverter<UserRole?>
{
    public override UserRole? ReadJson(JsonReader reader, Type objectType, UserRole? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<UserRole>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, UserRole? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Any value from Manager through Signer by number passes, including a gap value that names
        // no member; lower or higher values throw.
        if (value is >= UserRole.Manager and <= UserRole.Signer)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
