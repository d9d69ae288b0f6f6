/*
 * Drives signing with the individual-number card through the app host. Each test writes a card
 * file to its own temp folder and hands its path to the app through the AGREE_CARD_FILE setting,
 * then checks the screens and the server's stored orders and signer statuses. SignWithCard clears
 * storage, boots, logs in and reaches the card intro. EnterPin types the PIN and taps Next, after
 * which the card is read.
 */
using System.Security.Cryptography;
using AgreeApp.Logics.Util;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Signing with the individual-number card: intro, PIN, scan, confirmation, registration; wrong PIN and lock.</summary>
public class MyNumberTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// The personal info put into every card file; the confirmation page must show each of its
	/// fields.
	/// </summary>
	const string Ito = """{"fullName":"ITO KENJI","sex":"1","dateOfBirth":"19850315","address":"2-2 Minato, Tokyo"}""";

	/// <summary>A card file in a temp folder (format: stubs/Host/HostCard.cs).</summary>
	static string Card(int triesLeft = 5, bool locked = false)
	{
		// Each call gets a temp folder of its own, so one test's tries and lock state never reach
		// another's card.
		var path = Path.Combine(Directory.CreateTempSubdirectory("agree-card-").FullName, "card.json");
		File.WriteAllText(path, $$"""{"personalInfo":{{Ito}},"pin":"AB1234","triesLeft":{{triesLeft}},"locked":{{(locked ? "true" : "false")}}}""");
		return path;
	}

	/// <summary>Boots with the card, logs in, opens the document and taps its card-signing button.</summary>
	string SignWithCard(string card, string loginId, string password, string document)
	{
		MemoryStorage.Instance.Reset();
		Boot(settings: new Dictionary<string, string> { ["AGREE_CARD_FILE"] = card });
		LogIn(loginId, password);
		Run($"tap {N(document)}");
		return Run($"tap {N("Sign with My Number Card")}");
	}

	/// <summary>Types the PIN (lower case; the entry upper-cases it) and lets the card be read (the screen follows a SOUND line).</summary>
	string EnterPin(string pin) => Run($"type {N("entry")} {pin}", $"tap {N("\"Next\"")}");

	/// <summary>
	/// Searches the signers of all envelopes and takes the first with the id; it throws when none
	/// matches.
	/// </summary>
	static JObject Signer(JObject state, string id) => (JObject)state["Envelopes"]!.SelectMany(e => e["Signers"]!).First(s => (string)s["Id"] == id);

	[Fact]
	public void WholePath_RegistersSignedCertificate_SignerSigned()
	{
		var card = Card();
		Assert.StartsWith("== MyNumberIntroPage", SignWithCard(card, "mynumber-sign@example.com", "mynumber-p1", "Card lease"));
		Assert.StartsWith("== MyNumberPasswordPage", Run($"tap {N("\"Next\"")}"));
		// Lower case "ab1234" matches the card's "AB1234" only because the entry upper-cases what
		// is typed.
		var confirm = EnterPin("ab1234");
		Assert.Contains("== MyNumberConfirmPage", confirm);
		foreach (var shown in new[] { "ITO KENJI", "\"1\"", "19850315", "2-2 Minato, Tokyo" })
			Assert.Contains(shown, confirm);
		Assert.Contains("Signing complete", Run($"tap {N("Issue certificate and sign")}"));
		var list = Run($"tap {N("Close")}");
		Assert.StartsWith("== DocumentManagementPage", list);
		Assert.Contains("Card lease | From: | Sam Sender | Complete", list);

		var state = Server.State();
		var order = state["MyNumberOrders"]!.Single(o => (string)o["SignerId"] == "mn-5001");
		Assert.Equal("ITO KENJI", (string)order["Registered"]!["FullName"]);
		using var key = RSA.Create();
		// Card writes no privateKey, so the key read here was added to the file during the run;
		// the order's public key must be this key's, and its Sig must verify over Ac with SHA-256
		// and PKCS#1 v1.5 padding.
		key.ImportPkcs8PrivateKey(Convert.FromBase64String((string)JObject.Parse(File.ReadAllText(card))["privateKey"]), out _);
		Assert.Equal(Convert.ToBase64String(key.ExportSubjectPublicKeyInfo()), (string)order["Pk"]);
		Assert.True(key.VerifyData(Convert.FromBase64String((string)order["Ac"]), Convert.FromBase64String((string)order["Registered"]!["Sig"]),
			HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
		// Status 4 is the signed state; the failing paths below leave the signer at 2.
		Assert.Equal(4, (int)Signer(state, "mn-5001")["Status"]);
	}

	[Fact]
	public void WrongPin_CountsDown_LastTryLocksCard_LockedCardStaysLocked()
	{
		// With two tries the first wrong PIN leaves one, and the second wrong PIN locks the card.
		var card = Card(triesLeft: 2);
		SignWithCard(card, "mynumber-pin@example.com", "mynumber-p2", "Card loan");
		Run($"tap {N("\"Next\"")}");
		var wrong = EnterPin("zz9999");
		Assert.Contains("== MyNumberPasswordPage", wrong);
		Assert.Contains("The PIN is incorrect.", wrong);
		Assert.Contains("Tries left before the card is locked: 1", wrong);

		var locked = EnterPin("zz9998");
		Assert.Contains("The PIN is locked", locked);
		// Once locked, the PIN page offers no entry to type into.
		Assert.DoesNotContain("entry", locked);
		Assert.StartsWith("== DocumentDetailPage", Run($"tap {N("\"Close\"")}"));

		// Even the right PIN now finds the card locked.
		Run($"tap {N("Sign with My Number Card")}");
		Run($"tap {N("\"Next\"")}");
		Assert.Contains("The PIN is locked", EnterPin("ab1234"));
		// Nothing was signed, so the signer stays at status 2.
		Assert.Equal(2, (int)Signer(Server.State(), "mn-5002")["Status"]);
	}

	[Fact]
	public void NoCard_DetailShowsError_OtherPersonsCard_RegistrationRefused()
	{
		// No file exists at this path, so no public key can be read and the detail page shows the
		// alert about pk.
		var none = SignWithCard(Path.Combine(Path.GetTempPath(), "no-such-card.json"), "mynumber-err@example.com", "mynumber-p3", "Card rental");
		Assert.Contains("ALERT \"\" \"Invalid or missing value: pk.\"", none);
		Assert.StartsWith("== DocumentDetailPage", Run("answer Close"));

		// The card's holder is not the signer the server knows; a wrong PIN first, then the right one still goes on.
		var card = Card();
		SignWithCard(card, "mynumber-err@example.com", "mynumber-p3", "Card rental");
		Run($"tap {N("\"Next\"")}");
		// The card starts with five tries, so one wrong PIN leaves four; the right PIN afterwards
		// still reaches confirmation.
		Assert.Contains("Tries left before the card is locked: 4", EnterPin("zz9999"));
		Assert.Contains("== MyNumberConfirmPage", EnterPin("ab1234"));
		var refused = Run($"tap {N("Issue certificate and sign")}");
		Assert.Contains("ALERT \"\" \"Invalid or missing value: card data.\"", refused);
		Assert.StartsWith("== MyNumberConfirmPage", Run("answer Close"));
		var state = Server.State();
		// No order for mn-5003 holds registered data, and the signer stays at 2.
		Assert.DoesNotContain(state["MyNumberOrders"]!, o => (string)o["SignerId"] == "mn-5003" && o["Registered"]?.HasValues == true);
		Assert.Equal(2, (int)Signer(state, "mn-5003")["Status"]);
	}
}
