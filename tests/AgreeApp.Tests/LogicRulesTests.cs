using System.Security.Cryptography;
using System.Text;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Implements.Common;
using Newtonsoft.Json;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Rules of 001 that the jobs rest on: wire values, the tolerant serializer, encryption.</summary>
public class LogicRulesTests
{
	static string Write<T>(JsonConverter converter, T value) =>
		JsonConvert.SerializeObject(value, new JsonSerializerSettings { Converters = { converter } });

	static T Read<T>(JsonConverter converter, string json) =>
		JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { Converters = { converter } });

	[Fact]
	public void EnumConverters_WriteDigitStrings_ReadOnlyDefinedNumbers()
	{
		Assert.Equal("\"3\"", Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), CreatedAtFromUnit.Year));
		Assert.Equal("null", Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), null));
		Assert.Equal(CreatedAtFromUnit.Month, Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"2\""));
		Assert.Null(Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"Month\""));
		Assert.Null(Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"9\""));
		Assert.Throws<ArgumentOutOfRangeException>(() =>
			Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), (CreatedAtFromUnit)9));
		// Every member of the list-checked enums is writable, so no request the app builds is refused.
		foreach (DocumentState state in Enum.GetValues<DocumentState>())
			Assert.Equal($"\"{(int)state}\"", Write<DocumentState?>(new DocumentStateNullableConverter(), state));
		foreach (EnvelopeSignerStatus status in Enum.GetValues<EnvelopeSignerStatus>())
			Assert.Equal(status, Read<EnvelopeSignerStatus?>(new EnvelopeSignerStatusNullableConverter(), Write<EnvelopeSignerStatus?>(new EnvelopeSignerStatusNullableConverter(), status)));
	}

	[Fact]
	public void BooleanConverter_AcceptsTextCaseInsensitively_NumbersReadAsNull()
	{
		Assert.True(Read<bool?>(new BooleanNullableConverter(), "\"TRUE\""));
		Assert.False(Read<bool?>(new BooleanNullableConverter(), "false"));
		Assert.Null(Read<bool?>(new BooleanNullableConverter(), "1"));
	}

	[Fact]
	public async Task SafeSerializer_UnreadableBody_GivesEmptyResponseWithError()
	{
		var serializer = new SafeJsonContentSerializer(new JsonSerializerSettings());
		var response = await serializer.FromHttpContentAsync<LoginReponse>(new StringContent("<html>502</html>"));
		Assert.NotNull(response);
		Assert.NotNull(response.SerializerError);
		var ok = await serializer.FromHttpContentAsync<LoginReponse>(new StringContent("{\"status\":\"0\"}"));
		Assert.True(ok.IsStatusOk);
		Assert.Null(ok.SerializerError);
	}

	[Fact]
	public void Encryption_RoundTrips_AndRefusesWithoutKey()
	{
		var service = new EncryptionService();
		var plain = Encoding.UTF8.GetBytes("署名用の秘密データ");
		Assert.Throws<ArgumentNullException>(() => service.EncryptBytesToBytes(plain));
		service.Prepare(RandomNumberGenerator.GetBytes(32), RandomNumberGenerator.GetBytes(16));
		var cipher = service.EncryptBytesToBytes(plain);
		Assert.NotEqual(plain, cipher);
		Assert.Equal(plain, service.DecryptBytesFromBytes(cipher));
		Assert.Throws<ArgumentNullException>(() => service.EncryptBytesToBytes(Array.Empty<byte>()));
	}
}
