/*
 * Drives the app through the host's text commands to request signatures from a template, then
 * checks the envelope the shared test server stored. The helpers chain: OpenTemplate boots, logs
 * in as the sender and opens a template from the Request tab. ToDestinations continues through the
 * name and sender steps, SetPartner fills the second signer, and ToConfirmation passes the
 * positions and items steps. Each helper expects the screen the previous one left, so they must be
 * called in that order. Envelope looks the result up by name, so each test sends under its own
 * envelope name, because one server serves the whole run.
 */
using AgreeApp.Views.ViewModel.Request;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Requesting signatures from a template: from the Request tab through every step to the sent envelope.</summary>
public class TemplateRequestTests(ServerFixture server) : AppTest(server)
{
	/// <summary>The number of the first element holding <paramref name="text"/> below the line holding <paramref name="anchor"/>.</summary>
	string N(string anchor, string text)
	{
		// Lines are trimmed at the start so the '[' check also matches indented lines and the
		// number slice starts right after the bracket.
		var lines = Host.Screen.Split('\n').Select(l => l.TrimStart()).ToList();
		// If the anchor is missing, FindIndex gives -1, so Skip(0) searches the whole screen
		// instead of failing. With the anchor at index 4, the search starts at index 5, so an
		// earlier element with the same text is passed over.
		var line = lines.Skip(lines.FindIndex(l => l.Contains(anchor)) + 1).FirstOrDefault(l => l.StartsWith('[') && l.Contains(text))
			?? throw new Xunit.Sdk.XunitException($"\"{text}\" is not below \"{anchor}\":\n{Host.Screen}");
		// A line such as "[12] entry" yields "12".
		return line[1..line.IndexOf(']')];
	}

	/// <summary>
	/// With one argument this resolves to the base N(string), since the two-argument N here is not
	/// applicable; the match is the first on the whole screen.
	/// </summary>
	string Tap(string text) => Run($"tap {N(text)}");

	/// <summary>Logs in as the request tests' sender and opens the template's documents from the Request tab.</summary>
	string OpenTemplate(string template)
	{
		// Each call boots on a fresh data folder, so no earlier test's local state carries over.
		Boot();
		LogIn("req-sender@example.com", "req-pass1");
		Tap("tab \"Request\"");
		// Returns the template's documents screen.
		return Tap(template);
	}

	/// <summary>From the documents of "Supply agreement" to its destinations, naming the envelope.</summary>
	string ToDestinations(string envelopeName)
	{
		OpenTemplate("Supply agreement");
		Tap("Use this template");
		// The first entry on the information page is the envelope name; typing replaces the
		// template's default name.
		Run($"type {N("entry")} {envelopeName}");
		Tap("\"Next\"");
		// Two Nexts lead from the information page past the sender page to the destinations.
		return Tap("\"Next\"");
	}

	/// <summary>Sets the partner signer (the second) on the destinations screen.</summary>
	string SetPartner(string name, string email)
	{
		// The Edit is searched below the row labelled "2", which is the partner signer's row.
		Run($"tap {N("label \"2\"", "Edit")}");
		Run($"type {N("\"Name\"", "entry")} {name}", $"type {N("\"Email address\"", "entry")} {email}");
		// Returns the destinations screen, so callers can check whether Next is enabled.
		return Tap("\"Done\"");
	}

	/// <summary>From the destinations with a complete partner to the final confirmation, filling the required item.</summary>
	string ToConfirmation(string amount)
	{
		// The first Next reaches the signature positions and the second the input items, whose
		// first entry takes the required amount.
		Tap("\"Next\"");
		Tap("\"Next\"");
		Run($"type {N("entry")} {amount}");
		return Tap("\"Next\"");
	}

	/// <summary>
	/// Gives null when no envelope has that name, which the tests use to show nothing was sent.
	/// </summary>
	JObject Envelope(string name) => (JObject)Server.State()["Envelopes"]!.FirstOrDefault(e => (string)e["Name"] == name);

	[Fact]
	public void PickTemplate_ShowsItsDocuments_PreviewLoadsDocumentWithSignatureFields()
	{
		Boot();
		LogIn("req-sender@example.com", "req-pass1");
		var templates = Tap("tab \"Request\"");
		Assert.StartsWith("== RequestTemplatePage", templates);
		Assert.Contains("Supply agreement", templates);
		Assert.Contains("Counter receipt", templates);
		var documents = Tap("Supply agreement");
		Assert.StartsWith("== TemplateDocumentConfirmPage", documents);
		Assert.Contains("Supply terms.pdf", documents);
		Assert.Contains("Use this template", documents);

		// The preview button has an empty label; the first such button is the one tapped.
		var preview = Run($"tap {N("button \"\"")}");
		Assert.StartsWith("== TemplatePreviewPage", preview);
		Assert.Contains("Supply terms.pdf", preview);
		var model = ((TemplatePreviewPageViewModel)Host.CurrentPage.BindingContext).Preview;
		Assert.False(model.IsLoading);
		// The downloaded file must begin with the PDF header.
		Assert.StartsWith("%PDF", File.ReadAllText(model.FilePath));
		Assert.Equal(2, model.SourceSignature.Count);
		Assert.StartsWith("== TemplateDocumentConfirmPage", Run("back"));
	}

	[Fact]
	public void FullRequest_NameFolderSenderDestinationsItems_SendStoresEnvelopeAndListShowsIt()
	{
		OpenTemplate("Supply agreement");
		var info = Tap("Use this template");
		Assert.Contains("entry \"Supply agreement\"", info);
		Assert.Contains("picker \"Contracts\"", info);
		// Tapping below "Add folder" adds an empty picker, which the next select fills.
		Run($"type {N("entry")} Supply 2025 main", $"tap {N("label \"Add folder\"", "tap")}");
		Run($"select {N("picker \"\"")} Request archive");
		var sender = Tap("\"Next\"");
		Assert.StartsWith("== TemplateSenderInfoPage", sender);
		Assert.Contains("entry \"Rin Sender\"", sender);
		Run($"type {N("\"Department\"", "entry")} Planning HQ");
		var destinations = Tap("\"Next\"");
		Assert.Contains("Ina Inhouse", destinations);
		Assert.Contains("button \"Next\" (disabled)", destinations);

		Tap("Add an approver");
		Run($"type {N("(Name or email address)")} boss");
		Assert.DoesNotContain("Aki Approver", Host.Screen);
		Run($"tap {N("row \"Ben Boss", "tap")}");
		SetPartner("Zed Partner", "zed@partner.example");
		Tap("Add a receiver");
		Run($"type {N("\"Name\"", "entry")} Rae Reader", $"type {N("\"Email address\"", "entry")} rae@reader.example");
		destinations = Tap("\"Done\"");
		Assert.Contains("req-boss@example.com", destinations);
		Assert.Contains("zed@partner.example", destinations);
		Assert.Contains("Rae Reader", destinations);

		var positions = Tap("\"Next\"");
		Assert.StartsWith("== TemplateConfirmSignaturePositionPage", positions);
		Assert.Contains("Zed Partner", positions);
		var items = Tap("\"Next\"");
		Assert.Contains("Supply amount", items);
		Run($"type {N("entry")} 1,200,000 JPY");
		var confirmation = Tap("\"Next\"");
		Assert.StartsWith("== TemplateConfirmationBeforeSendingPage", confirmation);
		foreach (var shown in new[] { "Supply 2025 main", "Contracts\\nRequest archive", "Planning HQ", "1. Ben Boss req-boss@example.com", "Ina Inhouse",
			         "Zed Partner", "Rae Reader rae@reader.example", "Supply amount: 1,200,000 JPY" })
			Assert.Contains(shown, confirmation);

		var popup = Tap("\"Send\"");
		Assert.Contains("== TemplateCompletePopup", popup);
		var envelope = Envelope("Supply 2025 main");
		Assert.NotNull(envelope);
		Assert.Equal(("req-sender", "Rin Sender", "Planning HQ"), ((string)envelope["SenderId"], (string)envelope["SenderName"], (string)envelope["SenderPost"]));
		// The stored folders keep the order of the pickers: the default folder first, then the
		// added one.
		Assert.Equal(new[] { "f1", "req-f1" }, envelope["FolderIds"]!.Values<string>());
		Assert.Equal("req-boss", (string)envelope["Workflow"]!["Hierarchies"]![0]![0]!["UserId"]);
		// The in-house signer comes before the partner; the partner is none of the service's
		// users, so its UserId is null.
		Assert.Equal(new[] { "req-inhouse@example.com", "zed@partner.example" }, envelope["Signers"]!.Select(s => (string)s["Email"]));
		Assert.Equal(new[] { "req-inhouse", null }, envelope["Signers"]!.Select(s => (string)s["UserId"]));
		// The typed item is stored as the comment of the document's first fill field.
		Assert.Equal("1,200,000 JPY", (string)envelope["Documents"]![0]!["FillFields"]![0]!["comment"]);

		var list = Tap("\"Close\"");
		Assert.StartsWith("== DocumentManagementPage", list);
		Assert.Contains("Supply 2025 main", list);
	}

	[Fact]
	public void Confirmation_EditSteps_GoBackToItWithTheChanges_SentAsEdited()
	{
		ToDestinations("Supply edit before");
		SetPartner("Zed Partner", "zed@partner.example");
		ToConfirmation("500 JPY");

		// The Edit tapped is the first one below the "Enter information" heading.
		var edit = Run($"tap {N("Enter information", "Edit")}");
		Assert.StartsWith("== TemplateInputInformationEditPage", edit);
		Assert.Contains("button \"Done\"", edit);
		Run($"type {N("entry")} Supply edit after");
		var confirmation = Tap("\"Done\"");
		Assert.StartsWith("== TemplateConfirmationBeforeSendingPage", confirmation);
		Assert.Contains("Supply edit after", confirmation);

		Run($"tap {N("Destinations", "Edit")}");
		SetPartner("Zoe Partner", "zoe@partner.example");
		// "Change" enters reorder mode; tapping row 2 and then row 1 swaps the two signers, which
		// the next assertion and the stored order confirm.
		Tap("\"Change\"");
		Tap("tap \"2 | Zoe Partner");
		Assert.Contains("tap \"1 | Zoe Partner", Tap("tap \"1 | Ina Inhouse"));
		Tap("\"Done\"");
		confirmation = Tap("\"Done\"");
		Assert.StartsWith("== TemplateConfirmationBeforeSendingPage", confirmation);
		Assert.Contains("zoe@partner.example", confirmation);
		Assert.DoesNotContain("zed@partner.example", confirmation);

		Run($"tap {N("Input items", "Edit")}");
		Run($"type {N("entry")} 700 JPY");
		Assert.Contains("Supply amount: 700 JPY", Tap("\"Done\""));

		Tap("\"Send\"");
		var envelope = Envelope("Supply edit after");
		Assert.NotNull(envelope);
		// Editing renamed the envelope, so nothing was stored under the first name.
		Assert.Null(Envelope("Supply edit before"));
		Assert.Equal(new[] { "zoe@partner.example", "req-inhouse@example.com" }, envelope["Signers"]!.Select(s => (string)s["Email"]));
		Assert.Equal(new[] { "Zoe Partner", "Ina Inhouse" }, envelope["Signers"]!.Select(s => (string)s["Name"]));
		Assert.Equal("700 JPY", (string)envelope["Documents"]![0]!["FillFields"]![0]!["comment"]);
	}

	[Fact]
	public void InPersonSigner_SendOpensInPersonPopup_StartSigningSignsTheNewEnvelope()
	{
		OpenTemplate("Counter receipt");
		Tap("Use this template");
		Run($"type {N("entry")} Receipt in person");
		Tap("\"Next\"");
		var destinations = Tap("\"Next\"");
		Assert.Contains("Not entered", destinations);
		Run($"tap {N("label \"1\"", "Edit")}");
		// The doubled @ in the representative's email is refused by the app before anything is
		// sent.
		Run($"type {N("\"Name\"", "entry")} Walk Customer", $"type {N("\"Email address\"", "entry")} walk@customer.example",
			$"type {N("Representative's name", "entry")} Rin Sender", $"type {N("Representative's email", "entry")} req-sender@@example.com");
		Assert.Contains("Enter a valid email address or mobile number.", Tap("\"Done\""));
		// "answer Close" dismisses the error dialog, which would otherwise stay open over the
		// page.
		Run("answer Close", $"type {N("Representative's email", "entry")} nobody@example.com");
		destinations = Tap("\"Done\"");
		Assert.Contains("button \"Next\"", destinations);
		Assert.DoesNotContain("(disabled)", destinations);
		Tap("\"Next\"");
		Tap("\"Next\"");
		// The service refuses an attendant who is none of its users.
		Assert.Contains("attendant_email of signer 1", Tap("\"Send\""));
		Run("answer Close", $"tap {N("Destinations", "Edit")}");
		Run($"tap {N("label \"1\"", "Edit")}");
		// Using the sender's own address gives an attendant who is a user of the service.
		Run($"type {N("Representative's email", "entry")} req-sender@example.com");
		Tap("\"Done\"");
		Assert.StartsWith("== TemplateConfirmationBeforeSendingPage", Tap("\"Done\""));

		var popup = Tap("\"Send\"");
		Assert.Contains("== TemplateStartInPersonSigningPopup", popup);
		var signer = Envelope("Receipt in person")!["Signers"]!.Single();
		Assert.Equal(("3", "walk@customer.example", "req-sender@example.com"), ((string)signer["SignType"], (string)signer["Email"], (string)signer["AttendantEmail"]));
		// The new envelope opens straight for signing on this device.
		var preview = Tap("Start signing");
		Assert.StartsWith("== PreviewDocumentPage \"Receipt.pdf\"", preview);
		Assert.Contains("entry \"walk@customer.example\" (Email address)", preview);
		Run($"tap {N("SMS", "Done")}");
		Tap("| Sign");
		Tap("\"Handwritten signature\"");
		Run("draw 10,10 40,40");
		Tap("\"Sign with this\"");
		Tap("\"Done\"");
		Tap("\"Complete signing\"");
		Assert.Equal(4, (int)Envelope("Receipt in person")!["Signers"]![0]!["Status"]);
		Tap("\"Close\"");
		// Closing the signing screen asks for confirmation, and Yes leaves it.
		Run("answer Yes");
		var list = Tap("\"Close\"");
		Assert.StartsWith("== DocumentManagementPage", list);
		Assert.Contains("Receipt in person | From: | Rin Sender | Complete", list);
	}

	[Fact]
	public void Signer_WithoutNameOrEmail_KeepsNextDisabled_MalformedContactRefused()
	{
		var destinations = ToDestinations("Supply rules");
		// Next stays disabled while the partner signer is still empty, and again below when only
		// one of name and email is set.
		Assert.Contains("button \"Next\" (disabled)", destinations);
		destinations = SetPartner("Zed Partner", "");
		Assert.Contains("button \"Next\" (disabled)", destinations);
		destinations = SetPartner("", "zed@partner.example");
		Assert.Contains("button \"Next\" (disabled)", destinations);

		Run($"tap {N("label \"2\"", "Edit")}");
		// An address without a domain dot is refused, keeping the edit page open.
		Run($"type {N("\"Name\"", "entry")} Zed Partner", $"type {N("\"Email address\"", "entry")} zed@partner");
		var refused = Tap("\"Done\"");
		Assert.StartsWith("== SettingDestinationSignerEditPage", refused);
		// The annex is shown to this signer without a signature, so it is there to confirm.
		Assert.Matches("label \"Supply annex.pdf\"\n\\[\\d+\\] label \"Confirm\"\n", refused);
		Assert.Contains("Enter a valid email address or mobile number.", refused);
		// A malformed mobile number is refused even with a valid email.
		Run("answer Close", $"type {N("\"Email address\"", "entry")} zed@partner.example", $"type {N("\"Mobile number\"", "entry")} phone");
		Assert.Contains("Enter a valid email address or mobile number.", Tap("\"Done\""));
		// Going back drops the unsaved edit, leaving the partner incomplete.
		Run("answer Close", "back");

		Tap("Add a receiver");
		Run($"type {N("\"Name\"", "entry")} Rae Reader", $"type {N("\"Email address\"", "entry")} rae-at-reader");
		Assert.Contains("Enter a valid email address or mobile number.", Tap("\"Done\""));
		// A refused receiver is not added, and Next stays disabled because the partner is still
		// incomplete.
		destinations = Run("answer Close", "back");
		Assert.DoesNotContain("Rae Reader", destinations);
		Assert.Contains("button \"Next\" (disabled)", destinations);

		Tap("\"Change\"");
		// The trash icon on signer 2 opens a confirmation whose Delete is tapped; removing the
		// incomplete signer enables Next.
		Run($"tap {N("tap \"2 |", "trash_bin")}");
		destinations = Run($"tap {N("label \"Planning\"", "Delete")}");
		Assert.DoesNotContain("tap \"2 |", destinations);
		Assert.DoesNotContain("(disabled)", destinations);
	}

	[Fact]
	public void RequiredEntries_EmptyNameDuplicateFolderEmptySenderOrItem_DisableNext_AddedApproverNotAddedTwice()
	{
		OpenTemplate("Supply agreement");
		Tap("Use this template");
		// An empty envelope name disables Next.
		Assert.Contains("button \"Next\" (disabled)", Run($"type {N("entry")} "));
		Run($"type {N("entry")} Supply required", $"tap {N("label \"Add folder\"", "tap")}");
		// Index 0 in the new picker repeats the folder already chosen, so the warning shows and
		// Next is disabled.
		var duplicated = Run($"select {N("picker \"\"")} 0");
		Assert.Contains("This folder is already selected.", duplicated);
		Assert.Contains("button \"Next\" (disabled)", duplicated);
		// Choosing index 1 in that picker clears the duplicate and enables Next.
		Run($"select {N("tap \"dropdown\"", "picker")} 1");
		Assert.DoesNotContain("(disabled)", Host.Screen);

		Tap("\"Next\"");
		// An empty sender name on the sender page disables Next as well.
		Assert.Contains("button \"Next\" (disabled)", Run($"type {N("entry")} "));
		Run($"type {N("entry")} Rin Sender");
		Tap("\"Next\"");

		Tap("Add an approver");
		Run($"tap {N("row \"Aki Approver", "tap")}");
		Tap("Add an approver");
		// Reopening the approver list marks Aki as Added; tapping the row again stays on the edit
		// page instead of adding a second copy.
		Assert.Contains("Aki Approver | req-approver@example.com | Legal | Added", Host.Screen);
		Assert.StartsWith("== SettingDestinationApproverEditPage", Run($"tap {N("row \"Aki Approver", "tap")}"));
		// After going back, the approver's email appears on exactly one line.
		Assert.Single(Run("back").Split('\n'), l => l.Contains("req-approver@example.com"));

		SetPartner("Zed Partner", "zed@partner.example");
		Tap("\"Next\"");
		var items = Tap("\"Next\"");
		Assert.Contains("button \"Next\" (disabled)", items);
		Run($"type {N("entry")} 9 JPY");
		Assert.StartsWith("== TemplateConfirmationBeforeSendingPage", Tap("\"Next\""));
		// Reaching the confirmation page stores nothing; an envelope exists only after Send.
		Assert.Null(Envelope("Supply required"));
	}
}
