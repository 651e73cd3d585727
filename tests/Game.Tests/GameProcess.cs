// Starts the game as a user would (the start program, `dotnet Host.dll`), types commands and returns what it printed.
// Each run gets its own home folder, where the game keeps its saved data.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The games share the local server's port: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameProcess : IDisposable
{
    /// <summary>
    /// A fresh folder per instance, so no run sees another test's saved data; Dispose removes it.
    /// </summary>
    public string Home { get; } = Path.Combine(Path.GetTempPath(), "bubblegumhero-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>The phone's time zone (TZ), where a run needs one other than this machine's.</summary>
    public string TimeZone { get; set; }

    public string Run(params string[] commands)
    {
        Directory.CreateDirectory(Home);
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        // The game keeps its saved data under HOME, so Save's files in Home/.bubblegumhero are
        // what the run loads.
        start.Environment["HOME"] = Home;
        if (TimeZone != null)
        {
            start.Environment["TZ"] = TimeZone;
        }
        using (Process process = Process.Start(start))
        {
            // The trailing newline ends the last command too; with none, the final command line
            // would be left unterminated.
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            // Closing input tells the game no more commands come.
            process.StandardInput.Close();
            string errors = process.StandardError.ReadToEndAsync().Result;
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // All printed output comes first, then all error output, so assertions can look in
            // both but never rely on their interleaving.
            return output + errors;
        }
    }

    /// <summary>Saved data as an earlier run would have left it: PlayerPrefs ints and strings.</summary>
    public void Save(string ints, string strings)
    {
        string folder = Path.Combine(Home, ".bubblegumhero");
        Directory.CreateDirectory(folder);
        // The callers' fragments are spliced in as object bodies: they pass comma-separated
        // "key":value pairs, and an empty string gives an empty object. Floats are always empty.
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"ints\":{" + ints + "},\"floats\":{},\"strings\":{" + strings + "}}");
    }

    public void Dispose()
    {
        if (Directory.Exists(Home))
        {
            Directory.Delete(Home, true);
        }
    }
}
