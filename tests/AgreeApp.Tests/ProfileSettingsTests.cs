/*
 * Tests the profile, general settings, imprints and account screens through the app host, checking
 * the rendered text, the page's visual tree and the server's users and imprints. Open boots, logs
 * in, goes to a menu item and optionally to one general-settings item. Two tests change
 * process-wide state, the cultures and the AGREE_BIOMETRIC environment variable, and put it back
 * in finally blocks so later tests start from the host's own.
 */
using System.Globalization;
using AgreeApp.Views;
using Microsoft.Maui.Controls;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Profile, settings, imprints and the account: the profile and its edit, the general settings, imprints, account deletion.</summary>
public class ProfileSettingsTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// Base64 picture bytes written to a file for the photo-library seal tests.
	/// </summary>
	const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

	string Tap(string text) => Run($"tap {N(text)}");

	/// <summary>Boots, logs in and opens the menu's item (and the general settings' item when given).</summary>
	string Open(string loginId, string password, string menuItem, string setting = null, IDictionary<string, string> settings = null)
	{
		Boot(settings: settings);
		LogIn(loginId, password);
		Tap("tab \"Menu\"");
		Tap($"button \"{menuItem}\"");
		// Gives the screen after the menu item, or after the setting's button when one is named.
		return setting == null ? Host.Screen : Tap($"button \"{setting}\"");
	}

	/// <summary>A picture file for the photo library.</summary>
	static string Photo(byte[] data)
	{
		var file = Path.Combine(Directory.CreateTempSubdirectory("agree-photo-").FullName, "seal.png");
		File.WriteAllBytes(file, data);
		return file;
	}

	/// <summary>Logs out from the menu (the current page's back leads there) and gives the login page.</summary>
	string LogOut()
	{
		// Presses back until the menu page is on screen.
		while (!Host.Screen.StartsWith("== MenuPage"))
			Run("back");
		return Tap("button \"Log out\"");
	}

	/// <summary>
	/// File names of the user's imprints, in the order the server keeps them.
	/// </summary>
	List<string> Imprints(string userId) =>
		Server.State()["Imprints"]!.Where(i => (string)i["UserId"] == userId).Select(i => (string)i["FileName"]).ToList();

	[Fact]
	public void Profile_ShowsUserAndImprint()
	{
		var profile = Open("set-view@example.com", "set-view-pass", "Profile");
		Assert.StartsWith("== ProfilePage", profile);
		foreach (var text in new[] { "Vera Viewer", "set-view@example.com", "View Corp", "Audit", "Registered seals: 1" })
			Assert.Contains(text, profile);
		// The imprint is drawn from a stream-backed image source.
		Assert.Contains(Host.CurrentPage.GetVisualTreeDescendants().OfType<Image>(), i => i.Source is StreamImageSource);
	}

	[Fact]
	public void EditProfile_NameAndDepartmentSavedOnServer_ProfileShowsThem()
	{
		Open("set-edit@example.com", "set-edit-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("Eddie Editor");
		// Typing keeps the name input page on screen; Done returns to the edit page.
		Assert.StartsWith("== EditProfileInputPage \"Name\"", Run($"type {N("entry")} Eddie Renamed"));
		Tap("button \"Done\"");
		Tap("tap label \"Design\"");
		Run($"type {N("entry")} Research");
		// Done on the department input goes back to the edit page, which already shows the new
		// name.
		Assert.Contains("Eddie Renamed", Tap("button \"Done\""));
		var profile = Tap("button \"Done\"");
		Assert.StartsWith("== ProfilePage", profile);
		Assert.Contains("Eddie Renamed", profile);
		Assert.Contains("Research", profile);
		var user = Server.User("set-edit@example.com");
		Assert.Equal(("Eddie Renamed", "Research"), ((string)user["Name"], (string)user["Department"]));
		Assert.Contains("label \"Eddie Renamed\"", Run("back"));
	}

	[Fact]
	public void EditProfile_BlankNameKeepsOld_DepartmentTrimmed()
	{
		Open("set-trim@example.com", "set-trim-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("Tina Trim");
		// Only a space is typed; Done keeps the old name instead of saving a blank one.
		Run($"type {N("entry")} ");
		Assert.Contains("tap label \"Tina Trim\"", Tap("button \"Done\""));
		Tap("tap label \"Ops\"");
		// Spaces around the department are trimmed before it is saved.
		Run($"type {N("entry")}   Finance  ");
		Assert.Contains("tap label \"Finance\"", Tap("button \"Done\""));
		Tap("button \"Done\"");
		var user = Server.User("set-trim@example.com");
		Assert.Equal(("Tina Trim", "Finance"), ((string)user["Name"], (string)user["Department"]));
	}

	[Fact]
	public void Language_Japanese_ScreensTurnJapanese_AndStaySoAfterRestart()
	{
		// The app switches the process's cultures; the next tests start from the host's own.
		var culture = (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture, CultureInfo.DefaultThreadCurrentCulture, CultureInfo.DefaultThreadCurrentUICulture, AppResources.Culture);
		try
		{
			var data = Directory.CreateTempSubdirectory("agree-data-").FullName;
			Boot(data);
			LogIn("set-view@example.com", "set-view-pass");
			Tap("tab \"Menu\"");
			Tap("button \"General settings\"");
			Tap("button \"Language\"");
			// Choosing Japanese sends the app to the document list with its title in Japanese.
			var home = Run($"select {N("picker")} 日本語");
			Assert.StartsWith("== DocumentManagementPage \"書類一覧\"", home);
			var menu = Tap("tab \"メニュー\"");
			Assert.Contains("button \"プロフィール\"", menu);
			Assert.Contains("button \"基本設定\"", menu);
			// Booting again on the same data folder keeps the language.
			Assert.StartsWith("== DocumentManagementPage \"書類一覧\"", Boot(data).Screen);
		}
		finally
		{
			(CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture, CultureInfo.DefaultThreadCurrentCulture, CultureInfo.DefaultThreadCurrentUICulture, AppResources.Culture) = culture;
		}
	}

	[Fact]
	public void DateFormat_DocumentListFollows()
	{
		Boot();
		Assert.Contains("Settings lease | From: | Sid Sender | Action required | 2025/03/04 10:00", LogIn("set-view@example.com", "set-view-pass"));
		Tap("tab \"Menu\"");
		Tap("button \"General settings\"");
		Tap("button \"Signing date format\"");
		// Picker option 5 changes the format; two backs leave the settings.
		Run($"select {N("picker")} 5", "back", "back");
		// The same timestamp is now shown as day, month name, year.
		Assert.Contains("Settings lease | From: | Sid Sender | Action required | 04 Mar 2025 10:00", Tap("tab \"Documents\""));
	}

	[Fact]
	public void Biometric_OnWithMatchOnly_LoginPageOffersIt_OffHidesIt()
	{
		// Boot leaves AGREE_BIOMETRIC in the environment for the next tests unless removed.
		try
		{
			// AGREE_BIOMETRIC set to "face" makes the host report a sensor.
			Open("set-view@example.com", "set-view-pass", "General settings", "Biometric login", new Dictionary<string, string> { ["AGREE_BIOMETRIC"] = "face" });
			// Turning the switch on asks for a biometric check first.
			Assert.Contains("BIOMETRIC", Run($"toggle {N("switch")}"));
			// A mismatch leaves the switch off; only a match turns it on.
			Assert.Contains("switch off", Run("answer mismatch"));
			Run($"toggle {N("switch")}");
			Assert.Contains("switch on", Run("answer match"));
			var login = LogOut();
			Assert.StartsWith("== LoginPage", login);
			Tap("\"Log in with biometrics\"");
			Assert.StartsWith("== DocumentManagementPage", Run("answer match"));
			Tap("tab \"Menu\"");
			Tap("button \"General settings\"");
			Tap("button \"Biometric login\"");
			Assert.Contains("switch off", Run($"toggle {N("switch")}"));
			// Once switched off, the login page stops offering biometrics.
			Assert.DoesNotContain("Log in with biometrics", LogOut());
		}
		finally
		{
			Environment.SetEnvironmentVariable("AGREE_BIOMETRIC", null);
		}
	}

	[Fact]
	public void VersionInformation_ListsLibraryLicences()
	{
		var screen = Open("set-view@example.com", "set-view-pass", "General settings", "Version");
		Assert.StartsWith("== VersionInformationPage", screen);
		Assert.Contains("Last updated", screen);
		// The element just before the Licences label opens the licence page.
		Assert.StartsWith("== WebViewPage \"Licences\"", Run($"tap {int.Parse(N("label \"Licences\"")) - 1}"));
		// The page holds one WebView whose HTML source lists Newtonsoft.Json.
		var html = (HtmlWebViewSource)Host.CurrentPage.GetVisualTreeDescendants().OfType<WebView>().Single().Source;
		Assert.Contains("Newtonsoft.Json", html.Html);
	}

	[Fact]
	public void ChangePassword_MismatchRefused_ThenNewOneLogsIn()
	{
		Open("set-pw@example.com", "set-pw-pass1", "General settings", "Change password");
		// Element numbers of the entries in screen order: current, new and confirmation.
		var entries = Host.Screen.Split('\n').Where(l => l.Contains("] entry")).Select(l => l[1..l.IndexOf(']')]).ToList();
		var screen = Run($"type {entries[0]} set-pw-pass1", $"type {entries[1]} set-pw-new22", $"type {entries[2]} set-pw-new23", $"tap {N("\"Change\"")}");
		Assert.Contains("The new passwords do not match.", screen);
		// A mismatch is refused before anything changes on the server.
		Assert.Equal("set-pw-pass1", (string)Server.User("set-pw@example.com")["Password"]);
		// Only the confirmation is retyped; the other entries keep their text.
		screen = Run("answer Close", $"type {entries[2]} set-pw-new22", $"tap {N("\"Change\"")}");
		Assert.Contains("Your password has been changed.", screen);
		Assert.Equal("set-pw-new22", (string)Server.User("set-pw@example.com")["Password"]);
		Run("answer Close");
		LogOut();
		Assert.StartsWith("== DocumentManagementPage", LogIn("set-pw@example.com", "set-pw-new22"));
	}

	/// <summary>The current password is checked against the one this login saved.</summary>
	[Fact]
	public void ChangePassword_WrongCurrent_Refused()
	{
		Open("set-view@example.com", "set-view-pass", "General settings", "Change password");
		var entries = Host.Screen.Split('\n').Where(l => l.Contains("] entry")).Select(l => l[1..l.IndexOf(']')]).ToList();
		var screen = Run($"type {entries[0]} wrong-pass", $"type {entries[1]} set-view-new1", $"type {entries[2]} set-view-new1", $"tap {N("\"Change\"")}");
		Assert.Contains("The current password is incorrect.", screen);
		Assert.StartsWith("== ChangePasswordPage", Run("answer Close"));
		Assert.Equal("set-view-pass", (string)Server.User("set-view@example.com")["Password"]);
	}

	[Fact]
	public void Imprints_TextSealAndPhotoRegisteredOnServer()
	{
		Open("set-imp@example.com", "set-imp-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("button \"Create a seal\"");
		Assert.StartsWith("== SignaturePadPage \"Create a seal\"", Run("answer Create a seal"));
		Run("draw 10,10 50,60 90,20");
		// The drawn seal raises the count from the two seeded seals to three.
		Assert.Contains("Registered seals: 3", Tap("button \"Complete\""));
		Tap("button \"Create a seal\"");
		Run("answer Create a seal");
		Assert.StartsWith("== CreationImprintPage", Tap("button \"Create a seal from text\""));
		Run($"type {N("entry")} Ida");
		var edit = Tap("button \"Done\"");
		Assert.StartsWith("== EditProfilePage", edit);
		Assert.Contains("Registered seals: 4", edit);
		Tap("button \"Create a seal\"");
		Run("answer Choose from photo library");
		Assert.Contains("Registered seals: 5", Run($"answer {Photo(Convert.FromBase64String(Png))}"));
		// Drawn and photo seals are saved as "noname"; the text seal takes its text as its name.
		Assert.Equal(["first.png", "second.png", "noname", "Ida", "noname"], Imprints("set-imp"));
	}

	[Fact]
	public void Imprints_SelectDefault_DeleteOne()
	{
		Open("set-sel@example.com", "set-sel-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("button \"Choose another seal\"");
		Assert.StartsWith("== EditProfilePage", Tap("row \"second.png"));
		Assert.StartsWith("== ProfilePage", Tap("button \"Done\""));
		Tap("button \"Edit\"");
		var list = Tap("button \"Choose another seal\"");
		Assert.Contains("row \"second.png | Default | Delete\"", list);
		Assert.Contains("row \"first.png | Delete\"", list);
		// The element right after a row is its Delete button; a question is answered before
		// deleting.
		Run($"tap {int.Parse(N("row \"first.png")) + 1}");
		list = Run("answer Delete");
		Assert.DoesNotContain("first.png", list);
		Assert.Equal(["second.png"], Imprints("set-sel"));
		Assert.Contains("Registered seals: 1", Run("back"));
	}

	[Fact]
	public void Imprints_AtLimit_TextSealRefused()
	{
		Open("set-full@example.com", "set-full-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("button \"Create a seal\"");
		Run("answer Create a seal");
		Tap("button \"Create a seal from text\"");
		Run($"type {N("entry")} Fay");
		// This user already has five seals, so a text seal is refused at the limit.
		Assert.Contains("You have reached the maximum number of registered seals.", Tap("button \"Done\""));
		Assert.StartsWith("== CreationImprintPage", Run("answer Close"));
		Assert.Equal(5, Imprints("set-full").Count);
	}

	[Fact]
	public void Imprints_PhotoTooLargeOrAtLimit_MessageShown()
	{
		Open("set-full@example.com", "set-full-pass", "Profile");
		Tap("button \"Edit\"");
		Tap("button \"Create a seal\"");
		Run("answer Choose from photo library");
		// A file of 1,100,000 bytes is refused as too large, even though the user is also at the
		// limit, so the size is checked first.
		Assert.Contains("The file is too large.", Run($"answer {Photo(new byte[1_100_000])}"));
		Run("answer Close");
		Tap("button \"Create a seal\"");
		Run("answer Choose from photo library");
		Assert.Contains("You have reached the maximum number of registered seals.", Run($"answer {Photo(Convert.FromBase64String(Png))}"));
		Run("answer Close");
		Assert.Equal(5, Imprints("set-full").Count);
	}

	[Fact]
	public void DeleteAccount_GoesToLogin_LoginRefused()
	{
		Open("set-del@example.com", "set-del-pass", "General settings", "Delete account");
		// Delete account asks for confirmation before anything is removed.
		Assert.Contains("ALERT", Tap("button \"Delete account\""));
		var login = Run("answer Delete");
		Assert.StartsWith("== LoginPage", login);
		Assert.DoesNotContain(Server.State()["Users"]!, u => (string)u["LoginId"] == "set-del@example.com");
		// Logging in with the deleted account is refused as incorrect.
		Assert.Contains("incorrect", LogIn("set-del@example.com", "set-del-pass"));
		Assert.StartsWith("== LoginPage", Run("answer Close"));
	}

	[Fact]
	public void GeneralSettings_HidesBiometricWithoutSensor_AndDeletionWhereServerForbids()
	{
		var settings = Open("set-view@example.com", "set-view-pass", "General settings");
		Assert.Contains("button \"Change password\"", settings);
		// Without AGREE_BIOMETRIC there is no sensor, so the biometric item is hidden.
		Assert.DoesNotContain("Biometric login", settings);
		Assert.DoesNotContain("Delete account", settings);
		// Account deletion depends on the user: hidden for the first account, shown for the
		// second.
		Assert.Contains("Delete account", Open("set-edit@example.com", "set-edit-pass", "General settings"));
	}
}
