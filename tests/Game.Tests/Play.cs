using System.Diagnostics;
using Xunit;

namespace Game.Tests;

/// <summary>
/// Runs the stand-in player as a person plays: a fresh process with its own save folder, typed
/// commands, and what it printed.
/// </summary>
public sealed class Play : IDisposable
{
    public string Data { get; } = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Runs the commands in a new player process and returns what it printed.</summary>
    public string Run(string commands, string args = "", Dictionary<string, string> env = null)
    {
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" --data \"{Data}\" {args}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        psi.Environment.Remove("UNITY_HOSTS");
        psi.Environment.Remove("AD_NO_FILL");
        foreach (var pair in env ?? new Dictionary<string, string>()) psi.Environment[pair.Key] = pair.Value;
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("\r", ""));
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.True(err.Result.Length == 0, err.Result);
        return output;
    }

    /// <summary>The part of the output that the last "show" printed.</summary>
    public static string LastScreen(string output)
    {
        int start = output.LastIndexOf("== screen");
        return output.Substring(start, output.IndexOf("== end", start) - start);
    }

    public string Save(string name) => File.ReadAllText(Path.Combine(Data, name));

    /// <summary>The coins that the opened chest on the last screen shows.</summary>
    public static int ChestCoins(string output)
    {
        string screen = LastScreen(output);
        screen = screen.Substring(screen.IndexOf("OpenTreasureBoxWindow"));
        return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, "CoinText \"\\+ (\\d+)\"").Groups[1].Value);
    }

    /// <summary>Sets one number in the save before the next start, e.g. SetSave("power", 0).</summary>
    public void SetSave(string field, int value)
    {
        string path = Path.Combine(Data, "gameData");
        File.WriteAllText(path, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(path), $"\"{field}\":-?\\d+", $"\"{field}\":{value}"));
    }

    /// <summary>Marks the home guide and the named guides done, e.g. SetGuide("seePicture").</summary>
    public void SetGuide(params string[] flags) =>
        File.WriteAllText(Path.Combine(Data, "guide"), "{\"index\":true" + string.Concat(flags.Select(f => $",\"{f}\":true")) + "}");

    /// <summary>
    /// Mouse moves that solve the literacy puzzle on the last screen: each piece "Cell x-y" is
    /// dropped on its own place, swapping with the piece there.
    /// </summary>
    public static string SolvePuzzle(string output)
    {
        string screen = LastScreen(output);
        var at = new Dictionary<(int, int), (float, float)>();
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(screen, @"Cell (\d)-(\d) @\(([-\d.]+), ([-\d.]+)"))
            at[(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value))] = (float.Parse(m.Groups[3].Value), float.Parse(m.Groups[4].Value));
        var board = System.Text.RegularExpressions.Regex.Match(screen, @"Board Mosaic\(Clone\) @\(([-\d.]+), ([-\d.]+)");
        float bx = float.Parse(board.Groups[1].Value), by = float.Parse(board.Groups[2].Value);
        var moves = new System.Text.StringBuilder();
        foreach (var piece in at.Keys.OrderBy(k => k).ToList())
        {
            var from = at[piece];
            var to = (bx + piece.Item1 * 100 - 100, by - piece.Item2 * 100 + 100);
            if (from == to) continue;
            moves.Append($"press {from.Item1} {from.Item2}\nmove {to.Item1} {to.Item2}\nrelease\n");
            var other = at.First(p => p.Value == to).Key;
            at[other] = from;
            at[piece] = to;
        }
        return moves.ToString();
    }

    /// <summary>The first start with privacy consent given and the home guide done.</summary>
    public const string Home = "wait 4\ntap AgreeBtn\ntap Spell\n";

    public void Dispose()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}

/// <summary>The ad-switch stand-in on a free local port, and the setting that points the game at it.</summary>
public sealed class ConfigServer : IDisposable
{
    readonly Process process;
    public Dictionary<string, string> Env { get; }

    public ConfigServer(bool adsOn = true)
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "GameConfigServer.dll")}\" {port}" + (adsOn ? "" : " --ads-off"))
        {
            RedirectStandardOutput = true,
        };
        process = Process.Start(psi);
        process.StandardOutput.ReadLine();
        Env = new Dictionary<string, string> { ["UNITY_HOSTS"] = $"game-config.example=http://127.0.0.1:{port}" };
    }

    public void Dispose()
    {
        process.Kill();
        process.Dispose();
    }
}
