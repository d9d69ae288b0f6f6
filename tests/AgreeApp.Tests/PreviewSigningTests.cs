/*
 * Tests signing from a document's detail through the preview and its screens, using envelopes
 * seeded for user pv-u1. Each test boots again after clearing storage, so nothing carries over
 * from the previous one. Helpers tap elements found by their text, and the assertions read both
 * the rendered screen text and the server's state through Signer and Values. AsSender changes
 * server data in the middle of a flow by calling the API over plain HTTP as the sender, pv-u2.
 */
using System.Text;
using AgreeApp.Logics.Util;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Preview and signing: signing from the detail through the preview and its screens (Seeds/preview.json).</summary>
public class PreviewSigningTests(ServerFixture server) : AppTest(server)
{
	/// <summary>A one-pixel PNG the photo picker is given.</summary>
	static readonly string Photo = WritePhoto();

	/// <summary>
	/// Writes the embedded bytes into a temp folder of its own; the static field keeps the path for
	/// all tests.
	/// </summary>
	static string WritePhoto()
	{
		var path = Path.Combine(Directory.CreateTempSubdirectory("agree-photo-").FullName, "photo.png");
		File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		return path;
	}

	/// <summary>A new start of the app, logged in as pv-u1, on the detail of one of its documents.</summary>
	string Open(string name)
	{
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("preview-a@example.com", "preview-pass1");
		// Taps the document's list row, whose text goes on with " |" after the name.
		return Tap($"{name} |");
	}

	string Tap(string text) => Run($"tap {N(text)}");

	/// <summary>The sign box gets the registered imprint pia.png.</summary>
	string Imprint()
	{
		Tap("| Sign");
		return Tap("pia.png");
	}

	/// <summary>Done, then the completed popup and the first-signature question: answers it and closes the popup it opens.</summary>
	string Done(string easy = "Yes")
	{
		// Done must open something over the preview; closing it brings up the question, and the
		// return value is whatever the answer opens.
		Assert.StartsWith("(under PreviewDocumentPage", Tap("button \"Done\""));
		Assert.Contains("ALERT \"\" \"Was signing easy to understand?\"", Tap("\"Close\""));
		return Run($"answer {easy}");
	}

	/// <summary>
	/// Only the first envelope with the name and only its first signer are read.
	/// </summary>
	JObject Signer(string envelope) => (JObject)Server.State()["Envelopes"]!.First(e => (string)e["Name"] == envelope)["Signers"]![0];

	/// <summary>
	/// Values of the signer's first document only.
	/// </summary>
	static JObject Values(JObject signer) => (JObject)signer["Docs"]![0]!["Values"];

	/// <summary>Calls the API as the sender, pv-u2, and expects status 0.</summary>
	async Task AsSender(string path, JObject body)
	{
		using var http = new HttpClient();
		// Posts JSON to the root plus "/v0/api/sp" plus the path and parses the reply.
		async Task<JObject> Post(string p, JObject b) => JObject.Parse(await (await http.PostAsync($"{Server.Root}/v0/api/sp{p}",
			new StringContent(b.ToString(), Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync());
		// Logs in as the sender and puts its access token into the body before the real call.
		body["access_token"] = (await Post("/user/login", new JObject { ["login_id"] = "preview-b@example.com", ["password"] = "preview-pass2" }))["result"]!["access_token"];
		Assert.Equal("0", (string)(await Post(path, body))["status"]);
	}

	/// <summary>The number of the last element whose line contains <paramref name="text"/>.</summary>
	string Last(string text)
	{
		// Element lines start with "[number]"; the last matching one is taken, and the text
		// between the brackets is returned, e.g. "[12] button \"Done\"" gives "12".
		var line = Host.Screen.Split('\n').Last(l => l.StartsWith('[') && l.Contains(text));
		return line[1..line.IndexOf(']')];
	}

	/// <summary>Picks the photo through a tile's button (the tile's second indented element).</summary>
	string PickPhoto(string tile) => Run($"tap {int.Parse(N(tile)) + 2}", "answer Choose from photo library", $"answer {Photo}");

	[Fact]
	public void RegisteredImprint_SignItMyself_ServerHasImprint_ListShowsComplete()
	{
		Assert.Contains("picker \"Sign it myself\"", Open("PV imprint deal"));
		var preview = Tap("\"Send\"");
		Assert.StartsWith("== PreviewDocumentPage \"Imprint deal.pdf\"", preview);
		Assert.Contains("row \"Required | Sign | Not entered\"", preview);
		// Done stays disabled while a required field is not entered.
		Assert.Contains("button \"Done\" (disabled)", preview);
		// The trailing newline proves the row now ends after "Sign", so "Not entered" is gone.
		Assert.Contains("row \"Required | Sign\"\n", Imprint());
		Assert.Contains("== ThanksPopup", Done());
		Assert.Contains("label \"Complete\"", Tap("\"Close\""));
		Assert.Contains("row \"PV imprint deal | From: | Ben Preview | Complete |", Tap("go_back"));
		var signer = Signer("PV imprint deal");
		Assert.Equal(4, (int)signer["Status"]);
		// For a registered imprint the server keeps a reference, "imprint:" plus its id, not an
		// image.
		Assert.Equal("imprint:pv-i1", (string)Values(signer)["sign"]);
	}

	[Fact]
	public void HandwrittenSignature_DrawnStrokesSigned_ServerHasPng()
	{
		Open("PV handwritten order");
		Tap("\"Send\"");
		Tap("| Sign");
		// "Sign with this" stays disabled until something is drawn.
		Assert.Contains("button \"Sign with this\" (disabled)", Tap("\"Handwritten signature\""));
		Assert.Contains("signature pad (1 strokes)", Run("draw 10,10 50,60 90,20"));
		Assert.Contains("row \"Required | Sign\"\n", Tap("\"Sign with this\""));
		Assert.Contains("== ContactPopup", Done("No"));
		var signer = Signer("PV handwritten order");
		Assert.Equal(4, (int)signer["Status"]);
		var png = Convert.FromBase64String((string)Values(signer)["sign"]);
		// The first four bytes are the PNG file signature, so the drawn strokes reached the server
		// as a PNG.
		Assert.Equal("\x89PNG", Encoding.Latin1.GetString(png, 0, 4));
	}

	[Fact]
	public void EnvelopeFields_RequiredEmptyKeepsDoneDisabled_FilledValuesOnServer()
	{
		Assert.Contains("button \"Sign\"", Open("PV fields form"));
		Tap("\"Sign\"");
		// The envelope has a cover document first; ">" moves on to the form.
		Assert.Contains("row \"Fields cover.pdf\"\n", Imprint());
		var form = Tap("\">\"");
		Assert.StartsWith("== PreviewDocumentPage \"Fields form.pdf\"", form);
		Assert.Contains("row \"Required | Sign\"\n", form);
		Assert.Contains("row \"Optional | Check box\"\n", Tap("| Check box"));
		Assert.Contains("-- PROMPT \"Comment\" \"Title\"", Tap("| Comment"));
		Assert.Contains("row \"Required | Comment\"\n", Run("answer Director"));
		// With the date still empty, Done does not finish: the row is marked, the document shows
		// as incomplete and Done turns disabled.
		var missing = Tap("\"Done\"");
		Assert.Contains("row \"Required | Date | Not entered\"", missing);
		Assert.Contains("row \"Fields form.pdf | Incomplete\"", missing);
		Assert.Contains("button \"Done\" (disabled)", missing);
		Tap("| Date");
		// The date is typed with hyphens; the server receives it with slashes.
		var filled = Run($"type {N("date ")} 2025-07-01");
		Assert.Contains("row \"Required | Date\"\n", filled);
		Assert.DoesNotContain("(disabled)", filled);
		Done();
		// Ned Next signs after pv-u1: the detail shows it waiting for him.
		Assert.Contains("label \"Requesting\"", Tap("\"Close\""));
		var docs = Signer("PV fields form")["Docs"]!;
		Assert.Equal("imprint:pv-i1", (string)docs[0]!["Values"]!["sign"]);
		// The check box arrives as "1", and the imprint's sign value is stored in each document.
		Assert.Equal(new JObject { ["pv-f1"] = "Director", ["pv-f2"] = "1", ["pv-f3"] = "2025/07/01", ["sign"] = "imprint:pv-i1" }, docs[1]!["Values"], JToken.EqualityComparer);
	}

	[Fact]
	public void InvisibleSignature_WrongPinRefused_RightPinSigns()
	{
		Open("PV invisible deal");
		var preview = Tap("\"Send\"");
		Assert.DoesNotContain("| Sign", preview);
		// This envelope has no Sign field; Agree leads straight to the PIN page.
		Assert.StartsWith("== PinCodeInvisibleSignaturePage", Tap("\"Agree\""));
		Run("type 4 1111");
		Assert.Contains("The PIN is incorrect.", Tap("\"Done\""));
		// A wrong PIN leaves the signer unsigned at status 2.
		Assert.Equal(2, (int)Signer("PV invisible deal")["Status"]);
		Run("type 4 5678");
		Assert.StartsWith("== PreviewDocumentPage", Tap("\"Done\""));
		Assert.StartsWith("(under PreviewDocumentPage", Tap("\"Agree\""));
		Tap("\"Close\"");
		Run("answer Yes");
		var signer = Signer("PV invisible deal");
		Assert.Equal(4, (int)signer["Status"]);
		// The invisible signature's value is the fixed text "InvisibleSignatureImage", not an
		// image.
		Assert.Equal("InvisibleSignatureImage", (string)Values(signer)["sign"]);
	}

	[Fact]
	public void Attachments_PhotoRequiredBeforeDone_PhotoAndFileReachServer()
	{
		Open("PV attachments deal");
		var preview = Tap("\"Send\"");
		Assert.Contains("button \"Attach files\"", preview);
		Assert.Contains("row \"Required | Attach photos | Not entered\"", Imprint());
		Assert.Contains("button \"Done\" (disabled)", Host.Screen);
		Tap("button \"Attach photos\"");
		// Attach stays disabled until a photo is picked.
		Assert.Contains("button \"Attach\" (disabled)", Host.Screen);
		Assert.Contains("button \"Attach\"\n", PickPhoto("row \"Add photo\""));
		var back = Tap("button \"Attach\"");
		Assert.Contains("row \"Required | Attach photos\"\n", back);
		Assert.DoesNotContain("(disabled)", back);
		Assert.Contains("label \"PV attach the signed invoice.\"", Tap("button \"Attach files\""));
		// The file picker goes straight to the path; no source question comes first.
		Run($"tap {int.Parse(N("row \"Add file\"")) + 2}", $"answer {Photo}");
		Assert.Contains("button \"Done\"", Tap("button \"Attach files\""));
		Done();
		Assert.Equal(4, (int)Signer("PV attachments deal")["Status"]);
		Assert.NotEmpty(Signer("PV attachments deal")["VerificationImages"]!);
		Assert.NotEmpty(Signer("PV attachments deal")["Attachments"]!);
	}

	[Fact]
	public void DriverLicence_CheckedBeforeDone_ServerMarksChecked()
	{
		Open("PV licence deal");
		Tap("\"Send\"");
		Assert.Contains("label \"Driver's licence not checked\"", Imprint());
		Assert.Contains("button \"Done\" (disabled)", Host.Screen);
		Tap("\"Driver's licence check\"");
		// A PDF is given as the front; with only one side chosen, Next stays disabled.
		Run($"tap {N("tap \"Front\"")}", "answer Take a photo", $"answer {Path.Combine(AppContext.BaseDirectory, "sample.pdf")}");
		Assert.Contains("button \"Next\" (disabled)", Host.Screen);
		Run($"tap {N("tap \"Back\"")}", "answer Choose from photo library", $"answer {Photo}");
		// The check fails with the PDF front, and the server counts one licence error.
		Assert.Contains("label \"Verification failed\"", Tap("\"Next\""));
		Assert.Equal(1, (int)Signer("PV licence deal")["LicenseErrors"]);
		Run($"tap {N("tap \"Front\"")}", "answer Take a photo", $"answer {Photo}");
		Run($"tap {N("tap \"Back\"")}", "answer Take a photo", $"answer {Path.Combine(AppContext.BaseDirectory, "sample.pdf")}");
		// Swapping the sides still fails, and the server has not marked the licence as checked.
		Assert.Contains("label \"Verification failed\"", Tap("\"Next\""));
		Assert.False((bool)Signer("PV licence deal")["LicenseChecked"]);
		Run($"tap {N("tap \"Back\"")}", "answer Take a photo", $"answer {Photo}");
		Assert.Contains("label \"Driver's licence verified\"", Tap("\"Next\""));
		Assert.True((bool)Signer("PV licence deal")["LicenseChecked"]);
		var back = Tap("\"Back to signing\"");
		Assert.StartsWith("== PreviewDocumentPage", back);
		Assert.DoesNotContain("not checked", back);
		Done();
		Assert.Equal(4, (int)Signer("PV licence deal")["Status"]);
	}

	[Fact]
	public void InPerson_CopyAddressChecked_ConfirmedSigningCompletes()
	{
		Open("PV in-person deal");
		// For in-person signing, Send opens a popup over the detail instead of the preview.
		Assert.StartsWith("(under DocumentDetailPage", Tap("\"Send\""));
		var preview = Tap("\"Start signing\"");
		Assert.Contains("entry \"kim@guest.example\" (Email address)", preview);
		var mobile = N("(Mobile number)");
		Run($"type {mobile} 123");
		// Last takes the final Done button on the screen, the copy-address one; "123" is refused
		// as neither email nor mobile.
		Assert.Contains("Enter a valid email address or mobile number.", Run($"tap {Last("button \"Done\"")}"));
		Run($"type {mobile} 09012345678");
		Assert.DoesNotContain("(Mobile number)", Run($"tap {Last("button \"Done\"")}"));
		// Going back during in-person signing opens the suspend popup rather than leaving.
		Assert.StartsWith("(under PreviewDocumentPage", Tap("go_back"));
		Assert.Contains("== InPersonSuspendSigningPopupPage", Host.Screen);
		Assert.StartsWith("== PreviewDocumentPage", Tap("\"Back to signing\""));
		Assert.StartsWith("== SignaturePadPage \"Handwritten signature\"", Tap("| Sign"));
		Run("draw 10,10 40,40");
		Tap("\"Sign with this\"");
		Assert.Contains("== InPersonConfirmSigningPopup", Tap("\"Done\""));
		// The confirm popup comes before the server is called, so the signer is still at 2.
		Assert.Equal(2, (int)Signer("PV in-person deal")["Status"]);
		Assert.Contains("== InPersonCompletedSigningPopup", Tap("\"Complete signing\""));
		var signer = Signer("PV in-person deal");
		// The copy email and the SMS number both reach the server with the signed status.
		Assert.Equal((4, "kim@guest.example", "09012345678"), ((int)signer["Status"], (string)signer["CopyEmail"], (string)signer["CopySms"]));
		Assert.StartsWith("iVBORw0KGgo", (string)Values(signer)["sign"]);
	}

	[Fact]
	public void Cancel_SignLater_ServerMarksOpenedButUnsigned()
	{
		Open("PV later deal");
		Tap("\"Send\"");
		// Leaving the preview asks whether to cancel; Back returns to the preview without changing
		// the status.
		Assert.Contains("== CancelSignaturePage", Tap("go_back"));
		Assert.StartsWith("== PreviewDocumentPage", Tap("\"Back\""));
		Assert.Equal(2, (int)Signer("PV later deal")["Status"]);
		Tap("go_back");
		// The element just before the "Sign later" label is tapped; the server then moves the
		// signer to status 3.
		Assert.StartsWith("== DocumentManagementPage", Run($"tap {int.Parse(N("label \"Sign later\"")) - 1}"));
		Assert.Equal(3, (int)Signer("PV later deal")["Status"]);
	}

	[Fact]
	public void CompletedDocument_PreviewDownloadsThePdf_SignersPreviewShowsIt()
	{
		Open("PV finished deal");
		var preview = Tap("\"Check the document\"");
		Assert.StartsWith("== PreviewDocumentPage \"Finished deal.pdf\"", preview);
		Assert.DoesNotContain("Done", preview);
		// The share line holds the file path after "SHARE ", six characters long.
		var shared = Tap("\"Download\"").Split('\n').Single(l => l.StartsWith("SHARE "))[6..];
		// The shared file's name ends with "_ts_" and the document's file name.
		Assert.EndsWith("_ts_Finished deal.pdf", shared);
		// The downloaded bytes equal sample.pdf.
		Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "sample.pdf")), File.ReadAllBytes(shared));
		Tap("go_back");
		// The element before the document's label opens the signers' page; its preview also offers
		// no Done.
		Run($"tap {int.Parse(N("label \"Finished deal.pdf\"")) - 1}");
		var only = Tap("\"Check the document\"");
		Assert.StartsWith("== PreviewDocumentPage", only);
		Assert.DoesNotContain("Done", only);
		Assert.StartsWith("== DetailSignersPage", Tap("go_back"));
	}

	[Fact]
	public async Task Sign_RefusedByServer_ShowsItsMessage_ListNoLongerHasIt()
	{
		Open("PV changed deal");
		Tap("\"Send\"");
		Imprint();
		// As the sender, moves the signer to another email while pv-u1 is still signing, passing
		// the signer's token read from the server.
		await AsSender("/envelope/signerChange", new JObject { ["envelope_id"] = "pv-1011", ["envelope_signer_id"] = "pv-5011",
			["envelope_sign_token"] = Signer("PV changed deal")["Token"], ["email"] = "else@other.example" });
		var refused = Tap("button \"Done\"");
		// Done is refused with the server's message, and closing it leads to the list, which no
		// longer has the envelope.
		Assert.Contains("-- ALERT \"\" \"The envelope does not exist or is no longer available.\"", refused);
		var list = Run("answer Close");
		Assert.StartsWith("== DocumentManagementPage", list);
		Assert.DoesNotContain("PV changed deal", list);
		Assert.Equal(2, (int)Signer("PV changed deal")["Status"]);
	}
}
