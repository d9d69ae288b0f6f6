/*
 * Walks a storage-enabled user through sending an envelope, choosing a storage option on the
 * storage screen, signing and finishing. The envelope and signer records in the server state are
 * then checked.
 */
using AgreeApp.Logics.Util;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Picking the storage folder: the folder chosen on the storage screen before signing (Seeds/storage.json).</summary>
public class StorageFolderTests(ServerFixture server) : AppTest(server)
{
	/// <summary>
	/// Builds a tap command from the text passed through N and returns the resulting screen text.
	/// </summary>
	string Tap(string text) => Run($"tap {N(text)}");

	[Fact]
	public void StorageOn_FolderChosen_SignedEnvelopeInFolder()
	{
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("storage-a@example.com", "storage-pass1");
		Tap("STO stored deal |");
		Assert.Contains("button \"Storage location\"", Tap("\"Send\""));
		var storage = Tap("\"Storage location\"");
		Assert.StartsWith("== DocumentStorageLocationPage", storage);
		// "Set the storage location" stays disabled until a folder is picked. Selecting picker
		// index 1 then shows the binder "Storage binder".
		Assert.Contains("button \"Set the storage location\" (disabled)", storage);
		Assert.Contains("picker \"Storage binder\"", Run($"select {N("picker")} 1"));
		Assert.StartsWith("== PreviewDocumentPage \"Stored deal.pdf\"", Tap("\"Set the storage location\""));
		Tap("| Sign");
		Tap("sam.png");
		Assert.StartsWith("(under PreviewDocumentPage", Tap("button \"Done\""));
		var envelope = Server.State()["Envelopes"]!.First(e => (string)e["Id"] == "sto-1001");
		// After signing, the envelope is filed only in the chosen folder "sto-f1".
		Assert.Equal(["sto-f1"], envelope["FolderIds"]!.Select(f => (string)f));
		// The first signer's status must be 4 once signing is done.
		Assert.Equal(4, (int)envelope["Signers"]![0]!["Status"]);
	}

	[Fact]
	public void StorageOn_DoNotStore_SignerKeepsIt()
	{
		MemoryStorage.Instance.Reset();
		Boot();
		LogIn("storage-a@example.com", "storage-pass1");
		Tap("STO unstored deal |");
		Tap("\"Send\"");
		Tap("\"Storage location\"");
		// Picks the "Do not store" option instead of a folder. The set button then goes straight
		// to the preview.
		Tap("tap \"Do not store");
		Assert.StartsWith("== PreviewDocumentPage", Tap("\"Set the storage location\""));
		Tap("| Sign");
		Tap("sam.png");
		Assert.StartsWith("(under PreviewDocumentPage", Tap("button \"Done\""));
		var signer = Server.State()["Envelopes"]!.First(e => (string)e["Id"] == "sto-1002")["Signers"]![0]!;
		// Choosing not to store is recorded on the signer as NotStore = true.
		Assert.True((bool)signer["NotStore"]);
	}
}
