/*
 * Feeds app links and push payloads to the console host, then checks the page shown and the server
 * records they change. Start clears process memory and boots with a fresh data folder, so each
 * case begins logged out. Links use the Site host with the email_authenticate, password_change,
 * sp_login and saml/mobileApp paths. Pushes are JSON strings built by Push from a category and
 * extra fields. Some tests reach into RequestBase's static tokens to force an expired access token
 * or a missing refresh token. They then check on the server that the refresh replaced the old
 * session.
 */
using AgreeApp.Host;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Util;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>App links and push notifications: the four links App handles, tapped pushes, the token refresh.</summary>
public class LinksAndPushTests(ServerFixture server) : AppTest(server), IDisposable
{
	/// <summary>
	/// Host of every app link the tests send.
	/// </summary>
	const string Site = "https://app.esign.example";
	/// <summary>
	/// The promotion address a push may open. The check sends its "?2" variant twice.
	/// </summary>
	const string Promotion = "https://www.sign-service.example/campaign";

	/// <summary>A new start of the app as a new process (the app keeps its session and list filter in memory).</summary>
	HostApp Start()
	{
		// Session and list filter are in process memory, so clearing it before Boot makes the
		// start begin from nothing.
		MemoryStorage.Instance.Reset();
		return Boot();
	}

	public void Dispose() => MemoryStorage.Instance.Reset();

	/// <summary>The number of a tile's tap area (an indented line, which N does not look at).</summary>
	string Tile(string text)
	{
		// Unlike the one in HomeTests, this gives back only the number. Its text is matched
		// without a closing quote, as a prefix of the tile's label.
		var line = Host.Screen.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith('[') && l.Contains($"tap \"{text}"));
		return line[1..line.IndexOf(']')];
	}

	/// <summary>
	/// Doubled braces are literal braces here. For example, Push("Documents",
	/// "\"version\":\"Version1\"") gives push {"category":"Documents","version":"Version1"}.
	/// </summary>
	static string Push(string category, string more) => $"push {{\"category\":\"{category}\",{more}}}";

	[Fact]
	public void EmailLink_ContinuesHalfDoneLogin_UsedTokenShowsMessage()
	{
		Start();
		// This account's login stops at MailSendCompletedPage, with its email check still open.
		Assert.StartsWith("== MailSendCompletedPage", LogIn("links-mail@example.com", "links-mail1"));
		// A link without its token is left alone.
		Assert.StartsWith("== MailSendCompletedPage", Run($"link {Site}/email_authenticate?id=links-mail@example.com"));
		Assert.Empty(Host.Faults);
		// The token is read from the server's user record, because the test never receives the
		// email.
		var token = (string)Server.User("links-mail@example.com")["EmailToken"];
		var link = $"link {Site}/email_authenticate?id=links-mail@example.com&token={token}";
		Assert.StartsWith("== DocumentManagementPage", Run(link));
		// The server now marks the address as verified.
		Assert.True((bool)Server.User("links-mail@example.com")["EmailVerified"]);

		Start();
		// The same link on a fresh start is refused as already used. TrimStart drops leading '!'
		// and space characters, so the page header can be checked with StartsWith.
		var used = Run(link);
		Assert.Contains("ALERT", used);
		Assert.Contains("This verification link is invalid or has expired.", used);
		Assert.StartsWith("== LoginPage", Run("answer Close").TrimStart('!', ' '));
	}

	[Fact]
	public void EmailLink_AfterAccessTokenExpired_RefreshesItFirst()
	{
		Start();
		LogIn("links-mail2@example.com", "links-mail2");
		var oldRefresh = RequestBase.CurrentRefreshToken;
		// Moving the expiry a minute into the past makes the link's call refresh the access token
		// first. The old refresh token must then be gone from the server, and the new access token
		// must belong to lnk-u7's session.
		RequestBase.SetExpirationDate(DateTime.Now.AddMinutes(-1));
		var token = (string)Server.User("links-mail2@example.com")["EmailToken"];
		Assert.StartsWith("== DocumentManagementPage", Run($"link {Site}/email_authenticate?id=links-mail2@example.com&token={token}"));
		Assert.DoesNotContain(Server.State()["Sessions"]!, s => (string)s["RefreshToken"] == oldRefresh);
		Assert.Contains(Server.State()["Sessions"]!, s => (string)s["AccessToken"] == RequestBase.CurrentAccessToken && (string)s["UserId"] == "lnk-u7");
	}

	[Fact]
	public void PasswordChangeLink_SetsNewPassword_LoginWorksWithIt()
	{
		Start();
		// Both password fields start as entry "". After the first is typed it no longer matches,
		// so the second N finds the confirm field.
		Assert.StartsWith("== MailSendConfirmationPage", Run($"link {Site}/password_change?token=links-reset-token"));
		Run($"type {N("entry \"\"")} links-new-pw1");
		Run($"type {N("entry \"\"")} links-new-pw1");
		var done = Run($"tap {N("\"Change\"")}");
		Assert.StartsWith("== MailSendCompletedPage", done);
		// The server stores the new password, and a normal login with it reaches the list.
		Assert.Equal("links-new-pw1", (string)Server.User("links-pw@example.com")["Password"]);
		Assert.StartsWith("== LoginPage", Run($"tap {N("\"Log in\"")}"));
		Assert.StartsWith("== DocumentManagementPage", LogIn("links-pw@example.com", "links-new-pw1"));
	}

	[Fact]
	public void SpLoginLink_LogsIn_OpensDocumentList()
	{
		Start();
		// An sp_login link with the right id and password logs in and goes straight to the
		// document list.
		var screen = Run($"link {Site}/sp_login?id=links-sp@example.com&password=links-sp-pw1");
		Assert.StartsWith("== DocumentManagementPage", screen);
		Assert.Contains("Links pending deal", screen);
	}

	[Fact]
	public void SamlLogin_FromLoginPage_LinkBringsTokenBack()
	{
		Start();
		var browser = Run($"type {N("(Email address)")} links-saml@example.com", $"tap {N("SAML")}");
		// SAML opens the browser on the server's saml/login address with the login id encoded (%40
		// for "@"). The server keeps a SamlToken until the result=ok link uses it up.
		Assert.Contains("BROWSER http://127.0.0.1", browser);
		Assert.Contains("/saml/login?login_id=links-saml%40example.com", browser);
		Assert.NotNull((string)Server.User("links-saml@example.com")["SamlToken"]);
		Assert.StartsWith("== DocumentManagementPage", Run($"link {Site}/saml/mobileApp?result=ok"));
		Assert.Null((string)Server.User("links-saml@example.com")["SamlToken"]);

		// A new start (no saved password for a SAML login): the kept token is used up, so the login page opens the SAML top page.
		MemoryStorage.Instance.Reset();
		// Booting on the same DataDir keeps saved data. With memory cleared and no saved password,
		// the app opens on the login page.
		Assert.StartsWith("== LoginPage", Boot(Host.DataDir).Screen);
		var refused = Run($"link {Site}/saml/mobileApp?result=ok");
		// With the token already used, the same link opens the SAML top page in the browser and
		// the app stays on the login page.
		Assert.StartsWith("BROWSER https://secure.esign.example/top/", refused);
		Assert.Contains("== LoginPage", refused);
	}

	[Fact]
	public void DocumentPush_OpensListAtItsFilterAndVersion()
	{
		Start();
		LogIn("links-push@example.com", "links-push1");
		// Filtering to Complete and then leaving for the menu means the push itself must bring the
		// list back, still filtered.
		Run($"tap {Tile("1 | Complete")}", $"tap {N("tab \"Menu\"")}");
		var list = Run(Push("Documents", "\"version\":\"Version1\""));
		Assert.StartsWith("== DocumentManagementPage", list);
		Assert.Contains("Links finished deal", list);
		Assert.DoesNotContain("Links pending deal", list);

		Run($"tap {N("tab \"Menu\"")}");
		// A Version2 push switches the list to contracts mode.
		var contracts = Run(Push("Documents", "\"version\":\"Version2\""));
		Assert.StartsWith("== DocumentManagementPage", contracts);
		Assert.Contains("Contracts (ver2)", contracts);
		Assert.Contains("Finished", contracts);
	}

	[Fact]
	public void PromotionPush_OpensItsPageOnce_UntrustedUrlNot()
	{
		Start();
		LogIn("links-push@example.com", "links-push1");
		// A target on another host opens no browser. The promotion address opens once, and the
		// same push again opens nothing.
		Assert.DoesNotContain("BROWSER", Run(Push("Promotions", "\"targetUrl\":\"https://evil.example/campaign\"")));
		Assert.Contains($"BROWSER {Promotion}?2", Run(Push("Promotions", $"\"targetUrl\":\"{Promotion}?2\"")));
		Assert.DoesNotContain("BROWSER", Run(Push("Promotions", $"\"targetUrl\":\"{Promotion}?2\"")));
	}

	[Fact]
	public void SpLoginLink_WrongPassword_LoginPagePrefilled()
	{
		Start();
		// A wrong password leaves the login page with the id filled in and the password field
		// masked.
		var screen = Run($"link {Site}/sp_login?id=links-sp@example.com&password=wrong-pass");
		Assert.StartsWith("== LoginPage", screen);
		Assert.Contains("entry \"links-sp@example.com\" (Email address)", screen);
		Assert.Contains("entry \"***\" (Password)", screen);
	}

	[Fact]
	public void ExpiredAccessToken_IsRefreshed_CallGoesOn()
	{
		Start();
		LogIn("links-refresh@example.com", "links-refresh1");
		var oldRefresh = RequestBase.CurrentRefreshToken;
		// An unusable access token makes the next call refresh it. The tile tap still completes
		// its filtering, and the server has rotated the session for lnk-u6.
		RequestBase.SetAccessToken("expired");
		var screen = Run($"tap {Tile("1 | Complete")}");
		Assert.Contains("Links finished deal", screen);
		Assert.DoesNotContain("Links pending deal", screen);
		var sessions = Server.State()["Sessions"]!;
		Assert.DoesNotContain(sessions, s => (string)s["RefreshToken"] == oldRefresh);
		Assert.Contains(sessions, s => (string)s["AccessToken"] == RequestBase.CurrentAccessToken && (string)s["UserId"] == "lnk-u6");

		// With the refresh token gone too, the session is over: back to the login page.
		RequestBase.SetAccessToken("expired");
		// With both tokens unusable, the tap ends in a session-expired alert. Answering Go to
		// login returns to the login page.
		RequestBase.SetRefreshToken("gone");
		var ended = Run($"tap {Tile("1 | Complete")}");
		Assert.Contains("ALERT \"\" \"Your session has expired. Please log in again.\"", ended);
		Assert.StartsWith("== LoginPage", Run("answer Go to login").TrimStart('!', ' '));
	}
}
