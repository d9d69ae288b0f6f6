// Stand-in for the phone: starts the app on the console host, prints its screen, then runs one
// command per input line (so a file can be piped in) and prints the screen after each; ends at
// `quit` or the end of the input.
using AgreeApp.Host;

var host = HostApp.Boot(Environment.GetEnvironmentVariable("AGREE_DATA_DIR") ?? "agree-data");
Console.Write(host.Screen);
while (!host.Exited && Console.ReadLine() is { } line)
{
    if (string.IsNullOrWhiteSpace(line) || line.StartsWith('#')) continue;
    Console.WriteLine($"> {line}");
    Console.Write(host.Execute(line));
}
