/*
 * Exercises the home list, its status tiles, period picker and display mode, then the menu, its
 * pages, notifications and logout, through the console host against the shared server. Home clears
 * process memory, boots a fresh app and logs in, by default as home-list. Other accounts serve the
 * long list and the logout, which removes server records. Tile looks for the numbered tap area
 * inside a row, which N skips because that line is indented. Dispose clears memory again, so a
 * filter, period or mode chosen in one test does not reach the next.
 */
using AgreeApp.Logics.Util;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Home: the document list, the menu, notifications, web pages, plan info and logout.</summary>
public class HomeTests(ServerFixture server) : AppTest(server), IDisposable
{
	/// <summary>Leaves no filter, period or mode behind for the next test (one process runs them all).</summary>
	public void Dispose() => MemoryStorage.Instance.Reset();

	/// <summary>A new start of the app logged in (the list's filter, period and mode live in process memory).</summary>
	string Home(string loginId = "home-list@example.com", string password = "home-list-pw1")
	{
		// The filter, period and mode live in process memory, so they are cleared before Boot.
		MemoryStorage.Instance.Reset();
		Boot();
		return LogIn(loginId, password);
	}

	string Menu() => Run($"tap {N("tab \"Menu\"")}");

	/// <summary>Taps the status tile (a tap area inside a row, so indented on the screen) with this count and name.</summary>
	string Tile(string tile)
	{
		// Trimming lets the indented tap line start with '['. The tile text holds count and name,
		// as in "2 | Action required". The element number lies between '[' and ']'.
		var line = Host.Screen.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith('[') && l.Contains($"tap \"{tile}\""));
		return Run($"tap {line[1..line.IndexOf(']')]}");
	}

	[Fact]
	public void List_ShowsUsersDocuments_WithSenderStatusDateAndCounts()
	{
		var home = Home();
		Assert.StartsWith("== DocumentManagementPage", home);
		Assert.Contains("row \"Home rental deal | From: | Ken Sender | Action required | 2099/01/01 09:00\"", home);
		Assert.Contains("row \"Home supply deal | From: | Hana Home | Requesting | 2025/04/02 09:00\"", home);
		Assert.Contains("row \"Home finished deal | From: | Ken Sender | Complete | 2025/04/01 09:00\"", home);
		Assert.Contains("row \"Home declined deal | From: | Hana Home | Stopped | 2025/03/20 09:00\"", home);
		// Above the rows sit the count tiles: two documents need action and one is requesting.
		Assert.Contains("row \"2 | Action required\"", home);
		Assert.Contains("row \"1 | Requesting\"", home);
		Assert.DoesNotContain("Sales contract", home);
	}

	[Fact]
	public void List_LastRowShown_LoadsNextPage()
	{
		var home = Home("home-many@example.com", "home-many-pw1");
		// The tile counts all 105 requesting documents. The row count below shows the list reached
		// the same number, so it loaded more than its first page.
		Assert.Contains("row \"105 | Requesting\"", home);
		// The host shows every row, so the list's end appears and the next page is loaded.
		Assert.Equal(105, home.Split('\n').Count(l => l.StartsWith("[") && l.Contains("row \"Many ")));
	}

	[Fact]
	public void StatusTile_FiltersList_TappedAgainShowsAll()
	{
		Home();
		// Tapping a tile filters the list to its status while the other tiles keep their counts.
		// Tapping the same tile again removes the filter.
		var filtered = Tile("2 | Action required");
		Assert.Contains("Home rental deal", filtered);
		Assert.Contains("Home repair deal", filtered);
		Assert.DoesNotContain("Home supply deal", filtered);
		Assert.Contains("row \"1 | Complete\"", filtered);
		var all = Tile("2 | Action required");
		Assert.Contains("Home supply deal", all);
		Assert.Contains("Home declined deal", all);
	}

	[Fact]
	public void DisplayPeriod_Last7Days_ListsRecentOnly()
	{
		var home = Home();
		Assert.Contains("picker \"All periods\"", home);
		// Item 1 of the period picker limits the list to the last 7 days. The tiles follow the
		// period too: Action required drops from 2 to 1 and Complete to 0.
		var recent = Run($"select {N("picker")} 1");
		Assert.Contains("Home rental deal", recent);
		Assert.DoesNotContain("Home repair deal", recent);
		Assert.Contains("row \"1 | Action required\"", recent);
		Assert.Contains("row \"0 | Complete\"", recent);
	}

	[Fact]
	public void DisplayMode_SwitchesToContracts_ContractTilesFilter()
	{
		Home();
		// The mode button opens a popup. Picking ver2 brings the contracts list, whose tiles
		// differ (Finished holds both the complete and the stopped deal) and which has no period
		// picker.
		var popup = Run($"tap {N("button \"Envelopes (ver1)\"")}");
		Assert.Contains("== VersionDisplayModePopupPage", popup);
		var contracts = Run($"tap {N("Contracts (ver2)")}");
		Assert.StartsWith("== DocumentManagementPage", contracts);
		Assert.Contains("button \"Contracts (ver2)\"", contracts);
		Assert.Contains("row \"2 | Finished\"", contracts);
		Assert.DoesNotContain("picker", contracts);
		var finished = Tile("2 | Finished");
		Assert.Contains("Home finished deal", finished);
		Assert.Contains("Home declined deal", finished);
		Assert.DoesNotContain("Home rental deal", finished);
		// A contract row opens a page that shows its file name.
		Assert.Contains("label \"Finished.pdf\"", Run($"tap {N("row \"Home finished deal")}"));
	}

	[Fact]
	public void RowTap_OpensDocumentDetail()
	{
		Home();
		var detail = Run($"tap {N("row \"Home rental deal")}");
		Assert.StartsWith("== DocumentDetailPage", detail);
		Assert.Contains("Rental.pdf", detail);
		Assert.StartsWith("== DocumentManagementPage", Run("back"));
	}

	[Fact]
	public void Menu_ShowsUser_OpensProfileAndSettings()
	{
		Home();
		var menu = Menu();
		Assert.StartsWith("== MenuPage", menu);
		Assert.Contains("label \"Hana Home\"", menu);
		// The profile page shows the login id used to sign in.
		var profile = Run($"tap {N("\"Profile\"")}");
		Assert.StartsWith("== ProfilePage", profile);
		Assert.Contains("home-list@example.com", profile);
		Run("back");
		Assert.StartsWith("== GeneralSettingsPage", Run($"tap {N("\"General settings\"")}"));
	}

	[Fact]
	public void PlanInfo_ShowsUsersPlan_LinksToPriceList()
	{
		Home();
		Menu();
		var plan = Run($"tap {N("\"About plans\"")}");
		Assert.StartsWith("== PlanInfoPage", plan);
		Assert.Contains("label \"Home Premium\"", plan);
		// The price list opens inside the app's web view, and back returns to the plan page.
		var prices = Run($"tap {N("price list")}");
		Assert.StartsWith("== WebViewPage", prices);
		Assert.Contains("web https://www.esign-service.example/price/?id=app", prices);
		Assert.StartsWith("== PlanInfoPage", Run("back"));
	}

	[Fact]
	public void MenuWebPages_OpenInWebView_ByLanguage()
	{
		Home();
		Menu();
		var help = Run($"tap {N("\"Help\"")}");
		Assert.StartsWith("== WebViewPage \"Help\"", help);
		// Each menu page's address is chosen by the app language; English gives the en-us, en and
		// form_en paths checked here.
		Assert.Contains("web https://helpcenter.esign-service.example/hc/en-us", help);
		Run("back");
		Assert.Contains("web https://www.esign-service.example/order/pdf/en/agreement.pdf", Run($"tap {N("\"Terms of service\"")}"));
		Run("back");
		Assert.Contains("web https://www.esign-service.example/form_en/", Run($"tap {N("\"Feedback\"")}"));
	}

	[Fact]
	public void Notifications_ReadingOne_ClearsOnlyItsMark()
	{
		Home();
		// The menu shows ● while any notification is unread.
		Assert.Contains("label \"●\"", Menu());
		var list = Run($"tap {N("\"Notifications\"")}");
		Assert.Contains("row \"● | New signing screen | 2025/05/01\"", list);
		var page = Run($"tap {N("New signing screen")}");
		Assert.StartsWith("== WebViewPage \"New signing screen\"", page);
		list = Run("back");
		// Reading one notification clears only its own ●; the other row keeps its mark.
		Assert.Contains("row \"New signing screen | 2025/05/01\"", list);
		Assert.Contains("row \"● | Scheduled maintenance", list);
		// One still unread: the menu keeps its mark; none: it goes.
		Assert.Contains("label \"●\"", Run("back"));
		Run($"tap {N("\"Notifications\"")}");
		Run($"tap {N("Scheduled maintenance")}", "back");
		// Once the last unread notification is read, the menu's mark goes too.
		Assert.DoesNotContain("●", Run("back"));
	}

	[Fact]
	public void Logout_ReturnsToLogin_ServerDropsDeviceAndSession()
	{
		Home("home-out@example.com", "home-out-pw1");
		// Logging in registers a device for home-u3 on the server. Logging out must remove both
		// that device and the user's session.
		Assert.Contains(Server.State()["Devices"]!, d => (string)d["UserId"] == "home-u3");
		Menu();
		var login = Run($"tap {N("\"Log out\"")}");
		Assert.StartsWith("== LoginPage", login);
		var state = Server.State();
		Assert.DoesNotContain(state["Devices"]!, d => (string)d["UserId"] == "home-u3");
		Assert.DoesNotContain(state["Sessions"]!, s => (string)s["UserId"] == "home-u3");
	}
}
