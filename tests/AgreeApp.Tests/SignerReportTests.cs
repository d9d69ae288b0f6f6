/*
 * Drives the app from login to a completed envelope's signer report and checks the previewed file
 * on disk. It compares that file with the report data fetched straight from the document service.
 * The test reads the page's view model before paging to the next document and then reads the same
 * instance again.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Seeing the signer report: from a completed envelope's submenu (Seeds/report.json, read-only).</summary>
public class SignerReportTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// Builds a tap command from the text passed through N and returns the screen text that Run
	/// gives back.
	/// </summary>
	string Tap(string text) => Run($"tap {N(text)}");

	[Fact]
	public void CompletedEnvelope_SubmenuSignerReport_PreviewLoadsReport()
	{
		// Memory storage is reset before booting, so nothing kept in memory by an earlier test
		// reaches this run.
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("alice@example.com", "alice-pass1");
		Tap("row \"Supply framework |");
		Tap("imagebutton submenu");
		var preview = Tap("button \"Signer report\"");
		Assert.StartsWith("== PreviewDocumentPage \"Framework.pdf\"", preview);
		Assert.Contains("button \"Download\"", preview);
		// The same view model instance is checked again after ">" is tapped, so its FilePath must
		// follow the newly shown document.
		var model = (PreviewDocumentPageViewModel)Host.CurrentPage.BindingContext;
		var report = File.ReadAllText(model.FilePath);
		// A PDF file starts with "%PDF". The report is read as text so the signer's name can be
		// found in its bytes.
		Assert.StartsWith("%PDF", report);
		Assert.Contains("Bob Tanaka", report);
		// ">" shows the next document's signer report, saved under the document's own name.
		Assert.StartsWith("== PreviewDocumentPage \"Annex.pdf\"", Tap("button \">\""));
		Assert.Equal("Annex.pdf", Path.GetFileName(model.FilePath));
		// The report is requested as a data URI. The slice from IndexOf(',') + 1 drops the header
		// and keeps only the Base64 payload, which must equal the saved file byte for byte.
		var next = Ioc.Current.Resolve<IDocumentService>().GetSignerReport(new DocumentGetSignerReportRequest { ControlNumber = "rep-3002", DownloadType = DownloadType.DataUriScheme }, default).Result.Result.DocumentData;
		Assert.Equal(Convert.FromBase64String(next[(next.IndexOf(',') + 1)..]), File.ReadAllBytes(model.FilePath));
	}
}
