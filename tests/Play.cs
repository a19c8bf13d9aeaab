using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;

// Starts the example program in its own process, as a player would, and returns what it printed.
public static class Play
{
    // How to play > tutorial switch off, then back to the main menu.
    public static readonly string[] TutorialOff = { "tap Options", "tap HowToPlay", "tap TutorialOnOff", "tap BackButton", "tap BackButton" };

    // With the tutorial off: a mode, a difficulty and a board from the level list.
    public static string[] Open(string mode, string difficulty, params string[] board)
    {
        return Commands(TutorialOff, "tap Play", "tap " + mode, "tap " + difficulty, board);
    }

    public static string[] Commands(params object[] parts)
    {
        return parts.SelectMany(p => p as IEnumerable<string> ?? new[] { (string)p }).ToArray();
    }

    // A board's row: BLOCK_INFO, SOLUTION, TOTAL_MOVES.
    public static object[] Row(string table, int id)
    {
        string path = Path.Combine(Application.streamingAssetsPath, "puzzledb");
        using (SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Read Only=True"))
        {
            c.Open();
            SqliteCommand q = new SqliteCommand("SELECT BLOCK_INFO, SOLUTION, TOTAL_MOVES FROM " + table + " WHERE ID = @id", c);
            q.Parameters.AddWithValue("@id", id);
            using (SqliteDataReader r = q.ExecuteReader())
            {
                r.Read();
                return new object[] { r.GetString(0), r.GetString(1), r.GetInt32(2) };
            }
        }
    }

    // Each block as type, x, y.
    public static List<int[]> Blocks(string blockInfo)
    {
        return blockInfo.Split(',').Select(b => b.Split(':').Select(int.Parse).ToArray()).Select(v => new[] { v[0], v[1] % 6, v[1] / 6 }).ToList();
    }

    static bool Horizontal(int type) { return type == 1 || type == 3 || type == 5; }
    static int Length(int type) { return type >= 5 ? 3 : 2; }

    // The board's cells as F1 prints them, row by row.
    public static string Grid(string blockInfo)
    {
        char[,] cells = new char[6, 6];
        for (int r = 0; r < 6; r++) for (int c = 0; c < 6; c++) cells[r, c] = 'E';
        foreach (int[] b in Blocks(blockInfo))
            for (int i = 0; i < Length(b[0]); i++) cells[Horizontal(b[0]) ? b[2] : b[2] + i, Horizontal(b[0]) ? b[1] + i : b[1]] = 'B';
        return string.Join("\n", Enumerable.Range(0, 6).Select(r => string.Join("", Enumerable.Range(0, 6).Select(c => cells[r, c] + " ")))) + "\n";
    }

    // The drags that play a board's SOLUTION, each from the block's head cell.
    public static List<string> SolutionDrags(string table, int id, int upTo = int.MaxValue)
    {
        object[] row = Row(table, id);
        List<int[]> blocks = Blocks((string)row[0]);
        List<string> drags = new List<string>();
        foreach (int[] m in ((string)row[1]).Split(',').Select(s => s.Split(':').Select(int.Parse).ToArray()).Take(upTo))
        {
            int[] b = blocks[m[0]];
            int dx = m[2] == 3 ? -m[1] : m[2] == 4 ? m[1] : 0, dy = m[2] == 1 ? m[1] : m[2] == 2 ? -m[1] : 0;
            drags.Add("drag " + b[2] + " " + b[1] + " " + (b[2] + dy) + " " + (b[1] + dx));
            b[1] += dx;
            b[2] += dy;
        }
        return drags;
    }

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
        return end < 0 ? output.Substring(at) : output.Substring(at, end + 1 - at);
    }
}
