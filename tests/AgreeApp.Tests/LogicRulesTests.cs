/*
 * Checks the logic layer's rules directly instead of through screens: the wire form of enums and
 * booleans, the serializer that turns an unreadable body into a response object, the encryption
 * service, the silent call's token refresh against the fixture server, and storage across
 * restarts. The Write and Read helpers build fresh settings that hold only the converter under
 * test, so each assertion exercises that converter alone. The token and storage tests touch
 * process-wide state (RequestBase's static tokens, MemoryStorage.Instance, Ioc.Current), so they
 * reset storage or boot again before relying on it.
 */
using System.Security.Cryptography;
using System.Text;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Implements.Common;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Rules of 001 that the jobs rest on: wire values, the tolerant serializer, encryption, the silent call's token refresh, storage.</summary>
public class LogicRulesTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// Returns the raw JSON text, quotes included, so an enum written as a digit string comes back
	/// as "\"3\"" and a null as the bare word null.
	/// </summary>
	static string Write<T>(JsonConverter converter, T value) =>
		JsonConvert.SerializeObject(value, new JsonSerializerSettings { Converters = { converter } });

	static T Read<T>(JsonConverter converter, string json) =>
		JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { Converters = { converter } });

	[Fact]
	public void EnumConverters_WriteDigitStrings_ReadOnlyDefinedNumbers()
	{
		// Year goes on the wire as the quoted digit string "3", not as a JSON number or as the
		// member's name.
		Assert.Equal("\"3\"", Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), CreatedAtFromUnit.Year));
		Assert.Equal("null", Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), null));
		Assert.Equal(CreatedAtFromUnit.Month, Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"2\""));
		// Reading is tolerant: a member name is not accepted and gives null instead of throwing.
		Assert.Null(Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"Month\""));
		// An undefined digit such as "9" also reads as null rather than throwing.
		Assert.Null(Read<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), "\"9\""));
		// Writing is stricter than reading: an undefined value cast into the enum throws instead
		// of being sent.
		Assert.Throws<ArgumentOutOfRangeException>(() =>
			Write<CreatedAtFromUnit?>(new CreatedAtFromUnitNullableConverter(), (CreatedAtFromUnit)9));
		// Every member of the list-checked enums is writable, so no request the app builds is refused.
		foreach (DocumentState state in Enum.GetValues<DocumentState>())
			Assert.Equal($"\"{(int)state}\"", Write<DocumentState?>(new DocumentStateNullableConverter(), state));
		// Round trip: each status written and read back gives the same member, so the two
		// directions agree on every defined value.
		foreach (EnvelopeSignerStatus status in Enum.GetValues<EnvelopeSignerStatus>())
			Assert.Equal(status, Read<EnvelopeSignerStatus?>(new EnvelopeSignerStatusNullableConverter(), Write<EnvelopeSignerStatus?>(new EnvelopeSignerStatusNullableConverter(), status)));
	}

	[Fact]
	public void BooleanConverter_AcceptsTextCaseInsensitively_NumbersReadAsNull()
	{
		// Text is compared ignoring case, so "TRUE" reads as true, and the JSON literal false is
		// read as well.
		Assert.True(Read<bool?>(new BooleanNullableConverter(), "\"TRUE\""));
		Assert.False(Read<bool?>(new BooleanNullableConverter(), "false"));
		// A number is not taken as a boolean; it gives null rather than true or an exception.
		Assert.Null(Read<bool?>(new BooleanNullableConverter(), "1"));
	}

	[Fact]
	public async Task SafeSerializer_UnreadableBody_GivesEmptyResponseWithError()
	{
		// An HTML error page cannot be parsed as JSON; instead of throwing, the serializer returns
		// a non-null response with SerializerError set, so callers check the result instead of
		// catching.
		var serializer = new SafeJsonContentSerializer(new JsonSerializerSettings());
		var response = await serializer.FromHttpContentAsync<LoginReponse>(new StringContent("<html>502</html>"));
		Assert.NotNull(response);
		Assert.NotNull(response.SerializerError);
		// A readable body with status "0" makes IsStatusOk true and leaves SerializerError null.
		var ok = await serializer.FromHttpContentAsync<LoginReponse>(new StringContent("{\"status\":\"0\"}"));
		Assert.True(ok.IsStatusOk);
		Assert.Null(ok.SerializerError);
	}

	[Fact]
	public void Encryption_RoundTrips_AndRefusesWithoutKey()
	{
		var service = new EncryptionService();
		var plain = Encoding.UTF8.GetBytes("署名用の秘密データ");
		// Before Prepare nothing is set, so encryption throws ArgumentNullException instead of
		// producing output.
		Assert.Throws<ArgumentNullException>(() => service.EncryptBytesToBytes(plain));
		// Prepare takes random arguments of 32 and 16 bytes; the same service then both encrypts
		// and decrypts.
		service.Prepare(RandomNumberGenerator.GetBytes(32), RandomNumberGenerator.GetBytes(16));
		var cipher = service.EncryptBytesToBytes(plain);
		Assert.NotEqual(plain, cipher);
		Assert.Equal(plain, service.DecryptBytesFromBytes(cipher));
		// Even after Prepare, an empty input is refused with the same exception type.
		Assert.Throws<ArgumentNullException>(() => service.EncryptBytesToBytes(Array.Empty<byte>()));
	}

	[Fact]
	public async Task SilentCall_ExpiredToken_RefreshedAndResent_WithoutUserIdOrSession_Status21()
	{
		// MemoryStorage is one instance shared by every test, so it is cleared here and again at
		// the end.
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("start-token@example.com", "start-token-pw1");
		var auth = Ioc.Current.Resolve<IAuthenticateService>();
		var oldRefresh = RequestBase.CurrentRefreshToken;
		// The server rejects this token, so the silent call has to refresh with the stored refresh
		// token and user id, then resend the request; the assertion checks the resent call
		// succeeded.
		RequestBase.SetAccessToken("expired");
		Assert.True((await auth.RegisterDeviceTokenSkipNetworkErrors(new RegisterDeviceTokenRequest(), CancellationToken.None)).IsStatusOk);
		// The server's session for start-u5 now holds the access token the client keeps and a
		// refresh token other than the one saved before.
		var session = Server.State()["Sessions"]!.Single(s => (string)s["UserId"] == "start-u5");
		Assert.Equal(RequestBase.CurrentAccessToken, (string)session["AccessToken"]);
		Assert.NotEqual(oldRefresh, (string)session["RefreshToken"]);

		// With no user id kept, nothing is refreshed: status 21 comes back and the session stays.
		var access = RequestBase.CurrentAccessToken;
		RequestBase.SetAccessToken("expired");
		MemoryStorage.Instance.UserId = null;
		Assert.Equal("21", (await auth.RegisterDeviceTokenSkipNetworkErrors(new RegisterDeviceTokenRequest(), CancellationToken.None)).Status);
		// The server's refresh token for start-u5 has not changed, so no token rotation happened.
		Assert.Equal((string)session["RefreshToken"], (string)Server.State()["Sessions"]!.Single(s => (string)s["UserId"] == "start-u5")["RefreshToken"]);

		// After a logout the refresh token is unknown too: status 21, the tokens stay as they were.
		RequestBase.SetAccessToken(access);
		MemoryStorage.Instance.UserId = "start-u5";
		// Logout removes the server's session, so the refresh token the client still keeps matches
		// nothing.
		await auth.UserLogout(new UserLogoutRequest(), CancellationToken.None);
		Assert.Equal("21", (await auth.RegisterDeviceTokenSkipNetworkErrors(new RegisterDeviceTokenRequest(), CancellationToken.None)).Status);
		// The failed refresh leaves the restored access token in place rather than clearing it.
		Assert.Equal(access, RequestBase.CurrentAccessToken);
		Assert.DoesNotContain(Server.State()["Sessions"]!, s => (string)s["UserId"] == "start-u5");
		MemoryStorage.Instance.Reset();
	}

	[Fact]
	public async Task Storage_PlainAndSecureValues_SurviveRestart_GetOrCreateKeepsStoredValue()
	{
		// A fresh temp folder is the data directory; booting twice on it acts as an app restart.
		var dir = Directory.CreateTempSubdirectory("agree-data-").FullName;
		Boot(dir);
		var storage = Ioc.Current.Resolve<IStorageService>();
		var when = new DateTime(2025, 6, 1, 9, 30, 15);
		await storage.SetAsync("rule-when", when);
		await storage.SetSecureAsync("rule-key", new byte[] { 1, 2, 3 });
		// GetOrCreate stores the default only when the key is missing: this call saves 7, and the
		// next one, given 9, returns the stored 7.
		Assert.Equal(7, await storage.GetOrCreateAsync("rule-count", 7));
		Assert.Equal(7, await storage.GetOrCreateAsync("rule-count", 9));
		Assert.Equal("a", await storage.GetSecureOrCreateAsync("rule-secret", "a"));
		Assert.Equal("a", await storage.GetSecureOrCreateAsync("rule-secret", "b"));
		Assert.Null(await storage.GetAsync<string>("rule-missing"));
		// Secure values are kept apart from plain ones: HasKey does not see a key written with the
		// secure setter.
		Assert.False(storage.HasKey("rule-secret"));

		Boot(dir);
		storage = Ioc.Current.Resolve<IStorageService>();
		// After the restart the DateTime comes back equal down to the second.
		Assert.Equal(when, await storage.GetAsync<DateTime>("rule-when"));
		Assert.Equal(7, await storage.GetAsync<int>("rule-count"));
		Assert.Equal(new byte[] { 1, 2, 3 }, await storage.GetSecureAsync<byte[]>("rule-key"));
		Assert.Equal("a", await storage.GetSecureAsync<string>("rule-secret"));
		// Remove returns true for a key that existed; afterwards GetOrCreate finds nothing and
		// stores the new default 5.
		Assert.True(storage.Remove("rule-count"));
		Assert.Equal(5, await storage.GetOrCreateAsync("rule-count", 5));
		Assert.True(storage.RemoveSecure("rule-key"));
		Assert.Null(await storage.GetSecureAsync<byte[]>("rule-key"));
	}
}
