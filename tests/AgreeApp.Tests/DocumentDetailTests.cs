/*
 * Drives the document detail screens through the console host against the shared server seeded
 * from Seeds/detail.json, and checks both the screen text and the server state each action leaves.
 * Each test starts with Home, which boots a fresh app and logs in as the sender or as the signer
 * and approver. Open then taps a list row by its name, and Tap and N find elements by the text on
 * their screen line. Envelope reads the effect back from the server's /_state JSON. Changes stay
 * in that one server for the whole run, so the tests that change an envelope each use a
 * differently named one.
 */
using System.Text.RegularExpressions;
using AgreeApp.Logics.Util;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Document detail: the detail of a document or envelope and its actions (Seeds/detail.json).</summary>
public class DocumentDetailTests(ServerFixture server) : AppTest(server), IDisposable
{
	/// <summary>Leaves no display mode behind for the next test (one process runs them all).</summary>
	public void Dispose() => MemoryStorage.Instance.Reset();

	/// <summary>A new start of the app logged in as det-s (sender) or det-a (signer and approver).</summary>
	string Home(char who = 'a')
	{
		// Clearing process memory before Boot keeps a display mode picked by an earlier test from
		// shaping this start.
		MemoryStorage.Instance.Reset();
		// With no folder given, Boot uses a fresh temporary data folder, so no saved login carries
		// over from another test.
		Boot();
		return LogIn($"det-{who}@example.com", $"det-pass-{who}");
	}

	/// <summary>
	/// List rows read as row "name | From: | sender | status | date". Anchoring on row " before the
	/// name and " |" after it matches only the row with exactly this name, so "Det view envelope"
	/// cannot hit a longer name that starts with it.
	/// </summary>
	string Open(string name) => Run($"tap {N($"row \"{name} |")}");

	/// <summary>
	/// N takes the first screen line that contains the text, so when several elements match, their
	/// order on the screen decides which one is tapped.
	/// </summary>
	string Tap(string text) => Run($"tap {N(text)}");

	/// <summary>The screen without its element numbers, to see which lines follow each other.</summary>
	static string Plain(string screen) => Regex.Replace(screen, @"(?m)^\[\d+\] ", "");

	/// <summary>
	/// Each call fetches the whole server state, so it sees the result of the last action. First
	/// throws if no envelope has this name.
	/// </summary>
	JObject Envelope(string name) => (JObject)Server.State()["Envelopes"]!.First(e => (string)e["Name"] == name);

	[Fact]
	public void Envelope_OpensFromList_ShowsNameSenderStatusAndDocuments()
	{
		Home();
		var detail = Open("Det view envelope");
		Assert.StartsWith("== DocumentDetailPage", detail);
		Assert.Contains("label \"Det view envelope\"", detail);
		Assert.Contains("label \"Dee Sender\"", detail);
		Assert.Contains("label \"Action required\"", detail);
		Assert.Contains("label \"Det part one.pdf\"", detail);
		Assert.Contains("label \"Det part two.pdf\"", detail);
		Assert.Contains("button \"Sign\"", detail);
	}

	[Fact]
	public void Document_OpensFromList_ShowsSignersAndTheirStatus()
	{
		Home();
		var detail = Open("Det view document");
		Assert.StartsWith("== DocumentDetailPage", detail);
		Assert.Contains("label \"Det view document\"", detail);
		Assert.Contains("label \"Requesting\"", detail);
		// Plain drops the element numbers so that lines which follow each other can be matched as
		// one string. For a signed signer the lines are name, address, then the time with
		// "Signed"; for an unopened one the last line is "Unopened".
		Assert.Contains("label \"Dan Signer\"\nlabel \"det-a@example.com\"\nlabel \"2025/07/01 10:00 Signed\"", Plain(detail));
		Assert.Contains("label \"Ext Person\"\nlabel \"ext@det.example\"\nlabel \"Unopened\"", Plain(detail));
		Assert.Contains("button \"Check the document\" (disabled)", detail);
	}

	[Fact]
	public void EnvelopeDocument_ShowsItsSigners()
	{
		Home();
		Open("Det view envelope");
		// A document row: its button, then its name.
		var signers = Run($"tap {int.Parse(N("label \"Det part one.pdf\"")) - 1}");
		Assert.StartsWith("== DetailSignersPage", signers);
		Assert.Contains("label \"Det part one.pdf\"", signers);
		// Each signer is a run of four lines: its order number, name, address and status.
		Assert.Contains("label \"1\"\nlabel \"Dan Signer\"\nlabel \"det-a@example.com\"\nlabel \"Unsigned\"", Plain(signers));
		Assert.Contains("label \"2\"\nlabel \"Ext Person\"\nlabel \"ext@det.example\"", Plain(signers));
	}

	[Fact]
	public void SignerComments_ShowSendersComment()
	{
		Home();
		Open("Det view envelope");
		// The submenu is where Comments, Decline and, on a declined envelope, Reason for declining
		// are found.
		Tap("imagebutton submenu");
		var comments = Tap("button \"Comments\"");
		Assert.StartsWith("== SignerCommentsPage", comments);
		Assert.Contains("label \"Det Corp Dee Sender\"", comments);
		Assert.Contains("label \"Det please sign soon.\"", comments);
	}

	[Fact]
	public void Reject_EmptyReasonRefused_ReasonRecorded_ListShowsStopped()
	{
		Home();
		Open("Det reject envelope");
		Tap("imagebutton submenu");
		var reject = Tap("button \"Decline\"");
		Assert.StartsWith("== RejectSignPage", reject);
		Assert.Contains("label \"Enter the reason for declining (required).\"", reject);
		// With the editor still empty, Decline is refused as disabled. The server status is
		// checked at 2 before any reason is typed, to show that nothing was sent.
		Assert.Contains("! disabled", Tap("button \"Decline\""));
		Assert.Equal(2, (int)Envelope("Det reject envelope")["Status"]);
		Run($"type {N("editor")} Det wrong fee");
		Assert.Contains("== SignatureRejectedPopupPage", Tap("button \"Decline\""));
		var envelope = Envelope("Det reject envelope");
		// Once a reason is given, the status goes from 2 to 6. The typed text is stored as the
		// envelope's first comment.
		Assert.Equal(6, (int)envelope["Status"]);
		Assert.Equal("Det wrong fee", (string)envelope["Comments"]![0]!["Text"]);
		var list = Tap("button \"Close\"");
		Assert.Contains("row \"Det reject envelope | From: | Dee Sender | Stopped |", list);
	}

	[Fact]
	public void ChangeSigner_ToEmail_ServerHasNewSigner()
	{
		Home();
		Open("Det change envelope");
		// Item 1 of the picker moves away from signing it oneself, which brings up the Name and
		// address fields.
		Run($"select {N("picker \"Sign it myself\"")} 1");
		Run($"type {N("(Name)")} New Person", $"type {N("(Email address or mobile number)")} new.person@det.example");
		Assert.Contains("== ChangeSignerCompletedPopup", Tap("button \"Send\""));
		var signer = Envelope("Det change envelope")["Signers"]![0]!;
		Assert.Equal("new.person@det.example", (string)signer["Email"]);
		Assert.Equal("New Person", (string)signer["Name"]);
		// A signer given by email address is stored with its name and address and with no UserId.
		Assert.Null((string)signer["UserId"]);
		var list = Tap("button \"Close\"");
		Assert.StartsWith("== DocumentManagementPage", list);
		// After the change, the list this user returns to no longer shows the envelope.
		Assert.DoesNotContain("Det change envelope", list);
	}

	[Fact]
	public void ReRequest_ServerCountsResend()
	{
		// Only the sender is logged in here, because the re-request is a sender's action.
		Home('s');
		Open("Det resend envelope");
		Assert.Contains("== ReRequestCompletedPopup", Tap("button \"Request signature again\""));
		// One request leaves ResendCount at 1. Close then returns to the detail page, not to the
		// list as Close does after a signer change.
		Assert.Equal(1, (int)Envelope("Det resend envelope")["Signers"]![0]!["ResendCount"]);
		Assert.StartsWith("== DocumentDetailPage", Tap("button \"Close\""));
	}

	[Fact]
	public void Attachment_OpensSignersFile()
	{
		Home();
		var detail = Open("Det attachment envelope");
		Assert.Contains("label \"Attachment（Dan Signer)\"", detail);
		var preview = Tap("button \"det-id-card.png\"");
		Assert.StartsWith("== PreviewAttachmentFilePage", preview);
		Assert.Contains("label \"det-id-card.png\"", preview);
		// The screen text carries no image data, so the page's visual tree is searched for its one
		// visible Image. The bytes of that file must equal the Base64 data the server holds for
		// the signer's first attachment.
		var image = Host.CurrentPage.GetVisualTreeDescendants().OfType<Image>().Single(i => i.IsVisible);
		var data = (string)Envelope("Det attachment envelope")["Signers"]![0]!["Attachments"]![0]!["Data"];
		Assert.Equal(Convert.FromBase64String(data), File.ReadAllBytes(((FileImageSource)image.Source).File));
	}

	[Fact]
	public void Workflow_ShowsApproversAndTheirStatus()
	{
		Home();
		var workflow = Open("Det approvers envelope");
		Assert.StartsWith("== WorkflowDetailPage", workflow);
		Assert.Contains("label \"Det approvers.pdf\"", workflow);
		Assert.Contains("label \"Approvers\"", workflow);
		// Approvers are listed in order with their status, in the same four-line runs as signers.
		Assert.Contains("label \"1\"\nlabel \"Dan Signer\"\nlabel \"det-a@example.com\"\nlabel \"Awaiting approval\"", Plain(workflow));
		Assert.Contains("label \"2\"\nlabel \"Deb Other\"\nlabel \"det-b@example.com\"", Plain(workflow));
		Assert.Contains("button \"Approve or reject\"", workflow);
	}

	[Fact]
	public void Workflow_Approve_ServerRecordsIt_ListShowsRequesting()
	{
		Home();
		// In display mode ver2 the row is a contract, opened as its envelope's own row.
		Run($"tap {N("button \"Envelopes (ver1)\"")}");
		Run($"tap {N("Contracts (ver2)")}");
		// In ver2 mode this row opens the workflow page directly instead of the document detail.
		Assert.StartsWith("== WorkflowDetailPage", Open("Det workflow envelope"));
		var apply = Tap("button \"Approve or reject\"");
		Assert.StartsWith("== WorkflowApplyPage", apply);
		Run($"type {N("editor")} Det looks good");
		Assert.Contains("You approved the request.", Tap("button \"Approve\""));
		// Hierarchies is a list of lists. [0][0] is the first entry of the first list, which this
		// approval sets to status 1 with the typed comment.
		var step = Envelope("Det workflow envelope")["Workflow"]!["Hierarchies"]![0]![0]!;
		Assert.Equal(1, (int)step["Status"]);
		Assert.Equal("Det looks good", (string)step["Comment"]);
		Assert.Contains("row \"Det workflow envelope | From: | Deb Other | Requesting |", Tap("button \"Close\""));
	}

	[Fact]
	public void AccessCode_WrongRefused_RightUnlocks()
	{
		Home();
		var locked = Open("Det access code envelope");
		// A locked envelope shows an empty access code entry and a disabled Send, and lists none
		// of its documents.
		Assert.Contains("entry \"\" (Access code)", locked);
		Assert.DoesNotContain("Det code.pdf", locked);
		Assert.Contains("button \"Send\" (disabled)", locked);
		Run($"type {N("(Access code)")} 1111");
		// A wrong code gives an alert, and closing it leaves the documents hidden.
		Assert.Contains("ALERT \"\" \"The access code is incorrect.\"", Tap("button \"Send\""));
		Assert.DoesNotContain("Det code.pdf", Run("answer Close"));
		// 4321 is the code seeded for this envelope. It removes the entry and shows the document
		// and the Sign button.
		Run($"type {N("(Access code)")} 4321");
		var open = Tap("button \"Send\"");
		Assert.DoesNotContain("ALERT", open);
		Assert.DoesNotContain("(Access code)", open);
		Assert.Contains("label \"Det code.pdf\"", open);
		Assert.Contains("button \"Sign\"", open);
	}

	[Fact]
	public void SignReasonEnvelope_SignsOnWeb_BrowserGetsLoginAddress()
	{
		Home();
		Open("Det web envelope");
		var screen = Tap("button \"Send\"");
		// Send hands the browser the server's transLogin address with a token. The forward_url is
		// URL-encoded, with %2F for "/", and points at contract det-1010.
		Assert.Contains($"BROWSER {Server.Root}/transLogin?token=", screen);
		Assert.Contains("forward_url=%2Fcontracts%2Fdet-1010", screen);
		// Splitting at the first newline skips the BROWSER line, so the check is on the page that
		// follows it, which is still the detail page.
		Assert.StartsWith("== DocumentDetailPage", screen.Split('\n', 2)[1]);
	}

	[Fact]
	public void ChangeSigner_BadAddressRefused_InHouseUserPicked()
	{
		Home();
		Open("Det pick envelope");
		// Switching to another signer shows no format error before anything is typed.
		Assert.DoesNotContain("format is invalid", Run($"select {N("picker \"Sign it myself\"")} 1"));
		Run($"type {N("(Email address or mobile number)")} not-an-address");
		var refused = Tap("button \"Send\"");
		Assert.StartsWith("== DocumentDetailPage", refused);
		// An invalid address keeps the detail page open with an error label. The server's signer
		// is still det-a, so nothing was sent.
		Assert.Contains("label \"The email address or phone number format is invalid.\"", refused);
		Assert.Equal("det-a", (string)Envelope("Det pick envelope")["Signers"]![0]!["UserId"]);
		// The in-house picker lists the company's other users. Item 1 is the second of them, which
		// the server then stores as det-b.
		Run($"select {N("picker \"\" [Dee Sender | Deb Other]")} 1");
		Assert.Contains("== ChangeSignerCompletedPopup", Tap("button \"Send\""));
		Assert.Equal("det-b", (string)Envelope("Det pick envelope")["Signers"]![0]!["UserId"]);
	}

	[Fact]
	public void SingleDocument_ChangeSignerAndReRequest_ReachServer()
	{
		Home();
		Open("Det change document");
		Run($"select {N("picker \"Sign it myself\"")} 1");
		Run($"type {N("(Name)")} Nia New", $"type {N("(Email address or mobile number)")} nia@det.example");
		Assert.Contains("== ChangeSignerCompletedPopup", Tap("button \"Send\""));
		Assert.Equal("nia@det.example", (string)Envelope("Det change document")["Signers"]![0]!["Email"]);
		// Home restarts the app within the same test, here as the sender, for the re-request half.
		Home('s');
		Open("Det resend document");
		Assert.Contains("== ReRequestCompletedPopup", Tap("button \"Request signature again\""));
		Assert.Equal(1, (int)Envelope("Det resend document")["Signers"]![0]!["ResendCount"]);
	}

	[Fact]
	public void ReRequest_RefusedAfterLicenceCheckedSigner_AndByServer()
	{
		Home('s');
		Open("Det licence envelope");
		var licence = Tap("button \"Request signature again\"");
		// When a signer has a licence check, the re-request asks first. Answering Back to
		// documents returns to the list without a resend, so the second signer's count stays 0.
		Assert.Contains("ALERT \"\" \"This request includes a driver's licence check. Send it again?\" [Back to documents]", licence);
		Assert.StartsWith("== DocumentManagementPage", Run("answer Back to documents"));
		Assert.Equal(0, (int)Envelope("Det licence envelope")["Signers"]![1]!["ResendCount"]);
		Open("Det approvers envelope");
		var refused = Tap("button \"Request signature again\"");
		// The server refuses a re-request on the approvers envelope. Closing the alert must leave
		// a fully loaded detail page, with no "(loading)" left on it.
		Assert.Contains("ALERT \"\" \"This operation is not possible in the current state of the document.\"", refused);
		var after = Run("answer Close");
		Assert.StartsWith("== DocumentDetailPage", after);
		Assert.DoesNotContain("(loading)", after);
	}

	[Fact]
	public void Workflow_Reject_ServerRecordsIt_ListShowsStopped()
	{
		Home();
		Open("Det workflow reject envelope");
		Tap("button \"Approve or reject\"");
		Run($"type {N("editor")} Det wrong amounts");
		Assert.Contains("You rejected the request.", Tap("button \"Reject\""));
		// A rejected workflow sets the envelope's status to 7, and the list shows it as Stopped.
		Assert.Equal(7, (int)Envelope("Det workflow reject envelope")["Status"]);
		Assert.Contains("row \"Det workflow reject envelope | From: | Dee Sender | Stopped |", Tap("button \"Close\""));
	}

	[Fact]
	public void DeclinedEnvelope_SenderReadsReasonForDeclining()
	{
		Home('s');
		Open("Det declined envelope");
		// For a declined envelope, the sender's submenu offers Reason for declining in place of
		// Decline.
		var menu = Tap("imagebutton submenu");
		Assert.Contains("button \"Reason for declining\"", menu);
		Assert.DoesNotContain("button \"Decline\"", menu);
		var reason = Tap("button \"Reason for declining\"");
		Assert.StartsWith("== SignerCommentsPage", reason);
		Assert.Contains("label \"Ext Inc. Ext Person\"", reason);
		Assert.Contains("label \"Det the dates are wrong.\"", reason);
	}
}
