/*
 * Covers the app's start: the first screen after boot and the login branches for a wrong password,
 * an empty ID, two-factor codes and unverified email. It also covers the forgot-password flow,
 * auto-login from a kept data folder, the maintenance popup and the forced update. Server state
 * (sessions, users, password resets) is read back to confirm what each screen flow did on the
 * server side.
 */
using AgreeApp.Logics.Util;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>The start: the first screen, logging in and its branches, forgot password, auto-login, maintenance and update.</summary>
public class StartAndLoginTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// Counts the server's sessions for one user ID. Tests compare the count before and after a
	/// step to see whether that step opened a new session.
	/// </summary>
	int Sessions(string userId) => Server.State()["Sessions"]!.Count(s => (string)s["UserId"] == userId);

	static string RemoteConfig(string from, string to)
	{
		// Writes a remote-config JSON file holding a maintenance window and comments in two
		// languages, and returns its path for the AGREE_REMOTE_CONFIG setting. Doubled braces in
		// the interpolated string produce literal JSON braces.
		var file = Path.GetTempFileName();
		File.WriteAllText(file, $"{{\"server_release_info\": {{\"release_datetime_from\": \"{from}\", \"release_datetime_to\": \"{to}\", \"comment\": \"メンテナンス中\", \"comment_en\": \"Down for maintenance\"}}}}");
		return file;
	}

	[Fact]
	public void EmptyDataFolder_ShowsLogin_RightPasswordGoesHome()
	{
		Boot();
		Assert.StartsWith("== LoginPage", Host.Screen);
		var home = LogIn("alice@example.com", "alice-pass1");
		Assert.StartsWith("== DocumentManagementPage", home);
		Assert.Contains("Sales contract", home);
	}

	[Fact]
	public void WrongPassword_ShowsServerError_PageStays()
	{
		Boot();
		var screen = LogIn("alice@example.com", "wrong-pass");
		Assert.Contains("ALERT", screen);
		Assert.Contains("incorrect", screen);
		// Leading '!' characters and spaces are trimmed off the answer's output before the page
		// prefix is checked.
		Assert.StartsWith("== LoginPage", Run("answer Close").TrimStart('!', ' '));
	}

	[Fact]
	public void EmptyId_AsksForEmail_NoLogin()
	{
		Boot();
		// Nothing follows the space in the first command, so the email field is left empty.
		var screen = Run($"type {N("(Email address)")} ", $"type {N("(Password)")} alice-pass1", $"tap {N("\"Log in\"")}");
		Assert.Contains("ALERT \"\" \"Enter your email address.\"", screen);
		Assert.StartsWith("== LoginPage", Run("answer Close"));
	}

	[Fact]
	public void TwoFactorUser_CodePage_WrongCodeError_RightCodeHome()
	{
		Boot();
		Assert.StartsWith("== TwoFactorAuthPage", LogIn("start-2fa@example.com", "start-2fa-pw1"));
		// A correct password alone opens no session for a two-factor user. Only the right code
		// raises the count to 1.
		Assert.Equal(0, Sessions("start-u1"));
		var wrong = Run($"type {N("entry")} 111111", $"tap {N("\"Log in\"")}");
		Assert.Contains("The authentication code is incorrect.", wrong);
		Assert.StartsWith("== TwoFactorAuthPage", Run("answer Close"));
		var home = Run($"type {N("entry")} 975310", $"tap {N("\"Log in\"")}");
		Assert.StartsWith("== DocumentManagementPage", home);
		Assert.Equal(1, Sessions("start-u1"));
	}

	[Fact]
	public void UnverifiedEmail_SendsVerificationMail_ShowsMailSent()
	{
		Boot();
		var screen = LogIn("start-unverified@example.com", "start-unv-pw1");
		Assert.StartsWith("== MailSendCompletedPage", screen);
		Assert.Contains("Please check your email.", screen);
		// A stored EmailToken shows that the server issued the verification mail.
		Assert.NotNull((string)Server.User("start-unverified@example.com")["EmailToken"]);
	}

	[Fact]
	public void ForgotPassword_UnknownEmailError_RegisteredEmailGetsResetMail()
	{
		Boot();
		Run($"tap {N("Forgot your password?")}");
		var unknown = Run($"type {N("entry")} nobody@example.com", $"tap {N("\"Next\"")}");
		Assert.Contains("ALERT", unknown);
		Assert.StartsWith("== MailSendConfirmationPage", Run("answer Close"));
		var sent = Run($"type {N("entry")} start-forgot@example.com", $"tap {N("\"Next\"")}");
		Assert.StartsWith("== MailSendCompletedPage", sent);
		Assert.Contains("Email sent", sent);
		// The reset request must be recorded for this login ID with SendMail set to true.
		Assert.Contains(Server.State()["PasswordResets"]!, r => (string)r["LoginId"] == "start-forgot@example.com" && (bool)r["SendMail"]);
	}

	[Fact]
	public void SameDataFolder_AfterLogin_AutoLoginGoesHome_ReinstallDoesNot()
	{
		// A dedicated data folder is shared by every boot in this test, so the later boots can
		// find what the first login saved.
		var dir = Directory.CreateTempSubdirectory("agree-data-").FullName;
		Boot(dir);
		LogIn("start-auto@example.com", "start-auto-pw1");
		var before = Sessions("start-u4");
		MemoryStorage.Instance.Reset();
		Assert.StartsWith("== DocumentManagementPage", Boot(dir).Screen);
		// Auto-login opens exactly one new session, without calling LogIn.
		Assert.Equal(before + 1, Sessions("start-u4"));
		// A reinstall keeps the secure storage but not the preferences: it is wiped, no auto-login.
		MemoryStorage.Instance.Reset();
		File.Delete(Path.Combine(dir, "preferences.json"));
		Assert.StartsWith("== LoginPage", Boot(dir).Screen);
		// The count is unchanged, which shows that no auto-login took place after the preferences
		// were removed.
		Assert.Equal(before + 1, Sessions("start-u4"));
	}

	[Fact]
	public void MaintenanceWindow_ShowsPopupOverLogin_PastWindowDoesNot()
	{
		// The window from 2000 to 2099 covers the current time, so the maintenance popup appears
		// on top of the login page.
		var screen = Boot(settings: new Dictionary<string, string> { ["AGREE_REMOTE_CONFIG"] = RemoteConfig("2000-01-01T00:00:00", "2099-01-01T00:00:00") }).Screen;
		Assert.Contains("(under LoginPage", screen);
		Assert.Contains("== MaintenancePopupPage", screen);
		// The window is displayed as yyyy/MM/dd HH:mm, with "~" between its start and end.
		Assert.Contains("2000/01/01 00:00 ~ 2099/01/01 00:00", screen);
		Assert.Contains("Down for maintenance", screen);
		// This window ended in 2001, so no popup appears and the login page is shown alone.
		var past = Boot(settings: new Dictionary<string, string> { ["AGREE_REMOTE_CONFIG"] = RemoteConfig("2001-01-01T00:00:00", "2001-01-02T00:00:00") }).Screen;
		Assert.StartsWith("== LoginPage", past);
	}

	[Fact]
	public void AppVersionBelowRequired_UpdateDialogOpensStore()
	{
		// Sets the app version to 0.9.0, which the test expects to be below the required version,
		// so boot raises the update alert.
		var screen = Boot(settings: new Dictionary<string, string> { ["AGREE_APP_VERSION"] = "0.9.0" }).Screen;
		Assert.Contains("ALERT \"\" \"A new version of the app is required. Please update the app.\" [Update]", screen);
		var after = Run("answer Update");
		Assert.Contains("market://details?id=", after);
		Assert.Contains("== LoginPage", after);
	}
}
