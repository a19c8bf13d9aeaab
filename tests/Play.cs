using System;
using System.Diagnostics;
using System.IO;

// Starts the example program in its own process, as a player would, and returns what it printed.
public static class Play
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(params string[] commands) { return RunIn(NewDataDir(), commands); }

    public static string RunIn(string dataDir, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.EnvironmentVariables["GAME_DATA_DIR"] = dataDir;
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception("exit " + p.ExitCode + "\n" + output);
            return output;
        }
    }

    // The part of the output after the n-th `show` (1-based), up to the next command.
    public static string Shown(string output, int n = 1)
    {
        int at = -1;
        for (int i = 0; i < n; i++) at = output.IndexOf("> show", at + 1, StringComparison.Ordinal);
        int end = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }
}
