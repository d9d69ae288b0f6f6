using System.Net;
using System.Net.Sockets;
using AgreeApp.Host;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>
/// One ApiServer for the whole run (the app reads AGREE_API_ROOT once per process), on a free
/// loopback port, with a seed written here from the sample seed plus the users the tests change.
/// </summary>
public sealed class ServerFixture
{
	public string Root { get; }
	public string Folder { get; } = Directory.CreateTempSubdirectory("agree-test-").FullName;
	readonly HttpClient _http = new();

	public ServerFixture()
	{
		var seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample-seed.json")));
		// Each test file's own users, envelopes... (Seeds/*.json) join the sample's lists.
		foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Seeds"), "*.json"))
			foreach (var (key, value) in JObject.Parse(File.ReadAllText(file)))
				if (seed[key] is JArray list) list.Merge(value); else seed[key] = value;
		File.Copy(Path.Combine(AppContext.BaseDirectory, "sample.pdf"), Path.Combine(Folder, "sample.pdf"));
		var seedFile = Path.Combine(Folder, "seed.json");
		File.WriteAllText(seedFile, seed.ToString());
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		Root = $"http://127.0.0.1:{port}";
		var entry = typeof(ApiServer.State).Assembly.EntryPoint;
		new Thread(() => entry.Invoke(null, [new[] { "--urls", Root, "--seed", seedFile }])) { IsBackground = true }.Start();
		for (var i = 0; i < 100 && !Answers(); i++)
			Thread.Sleep(100);
	}

	bool Answers()
	{
		try { return _http.GetAsync(Root + "/_state").Result.IsSuccessStatusCode; }
		catch (AggregateException) { return false; }
	}

	/// <summary>The server's whole state as JSON.</summary>
	public JObject State() => JObject.Parse(_http.GetStringAsync(Root + "/_state").Result);

	public JObject User(string loginId) => (JObject)State()["Users"]!.First(u => (string)u["LoginId"] == loginId);
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<ServerFixture>;

/// <summary>Boots the app on the console host as its Program does, with a fresh data folder unless one is given.</summary>
[Collection("app")]
public abstract class AppTest(ServerFixture server)
{
	protected ServerFixture Server { get; } = server;
	protected HostApp Host { get; private set; }

	protected HostApp Boot(string dataDir = null, IDictionary<string, string> settings = null)
	{
		var all = new Dictionary<string, string> { ["AGREE_API_ROOT"] = Server.Root, ["AGREE_REMOTE_CONFIG"] = null, ["AGREE_APP_VERSION"] = null, ["AGREE_CARD_FILE"] = null, ["AGREE_BIOMETRIC"] = null };
		foreach (var (k, v) in settings ?? new Dictionary<string, string>())
			all[k] = v;
		// A dialog an earlier failed test left open would hold the app's static error handling in this one.
		for (var i = 0; i < 5 && HostApp.Current?.Dialogs.Open is { Count: > 0 } open; i++)
			HostApp.Current.Dialogs.Answer(open[^1].Cancel ?? open[^1].Buttons.FirstOrDefault() ?? "");
		return Host = HostApp.Boot(dataDir ?? Directory.CreateTempSubdirectory("agree-data-").FullName, all);
	}

	/// <summary>Runs host commands; gives the last screen.</summary>
	protected string Run(params string[] commands)
	{
		var screen = Host.Screen;
		foreach (var c in commands)
			screen = Host.Execute(c);
		return screen;
	}

	/// <summary>The number the screen gives the first element whose line contains <paramref name="text"/>.</summary>
	protected string N(string text)
	{
		var line = Host.Screen.Split('\n').FirstOrDefault(l => l.StartsWith('[') && l.Contains(text))
			?? throw new Xunit.Sdk.XunitException($"\"{text}\" is not on the screen:\n{Host.Screen}");
		return line[1..line.IndexOf(']')];
	}

	/// <summary>Logs in from the login page.</summary>
	protected string LogIn(string loginId, string password) =>
		Run($"type {N("(Email address)")} {loginId}", $"type {N("(Password)")} {password}", $"tap {N("\"Log in\"")}");
}
