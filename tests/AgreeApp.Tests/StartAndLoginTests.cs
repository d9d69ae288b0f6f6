using Xunit;

namespace AgreeApp.Tests;

/// <summary>Issue "The start": the first screen, logging in and its branches, forgot password, auto-login, maintenance and update.</summary>
public class StartAndLoginTests(ServerFixture server) : AppTest(server)
{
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
		Assert.StartsWith("== LoginPage", Run("answer Close").TrimStart('!', ' '));
	}
}
