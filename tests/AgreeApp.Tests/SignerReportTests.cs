using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Issue 9 job "see the signer report": from a completed envelope's submenu (sample seed, read-only).</summary>
public class SignerReportTests(ServerFixture server) : AppTest(server)
{
	string Tap(string text) => Run($"tap {N(text)}");

	[Fact]
	public void CompletedEnvelope_SubmenuSignerReport_PreviewLoadsReport()
	{
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("alice@example.com", "alice-pass1");
		Tap("row \"Office lease |");
		Tap("imagebutton submenu");
		var preview = Tap("button \"Signer report\"");
		Assert.StartsWith("== PreviewDocumentPage \"Lease.pdf\"", preview);
		Assert.Contains("button \"Download\"", preview);
		var model = (PreviewDocumentPageViewModel)Host.CurrentPage.BindingContext;
		var report = File.ReadAllText(model.FilePath);
		Assert.StartsWith("%PDF", report);
		Assert.Contains("Bob Tanaka", report);
	}
}
