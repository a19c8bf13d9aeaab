/*
 * Drives the game without a device: builds the scene, starts it, lets it settle for 1.2 seconds of
 * frames, then reads one command per line and runs each, followed by another settle. Main owns the
 * loop. Command turns a line into taps, drags, scrolls, key presses, dialog answers, waits or a
 * printout from Show. Every frame goes through Frame, which uses the shared stopwatch and
 * nextFrameAt to keep frames in step with real time. The touch helpers fill Input.touches for
 * exactly one frame at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game. It loads the scene, runs the frames at the
/// game's frame rate in real time and passes on the player's commands, one a line, read from
/// standard input or from the file named as the argument.
/// </summary>
public static class Program
{
    const float SettleSeconds = 1.2f;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrameAt;

    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scene.Build();
        Engine.StartScene(typeof(SceneChange), typeof(ControlCenter));
        Run(SettleSeconds);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "quit") break;
            Command(words, line);
            Run(SettleSeconds);
        }
        Engine.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
        return 0;
    }

    static void Frame()
    {
        double wait = nextFrameAt - clock.Elapsed.TotalSeconds;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        // If frames fall behind, the schedule restarts at most 0.1 s back, so no more than 0.1 s
        // of frames run back-to-back without sleeping: with nextFrameAt 5.0 and the clock at 5.5,
        // the next frame is due at 5.4 plus deltaTime.
        nextFrameAt = Math.Max(nextFrameAt, clock.Elapsed.TotalSeconds - 0.1) + Engine.deltaTime;
        Engine.Frame();
    }

    static void Run(float seconds)
    {
        // Runs about seconds / deltaTime frames; with a deltaTime of 0.02, the 1.2 s settle is
        // about 60 frames.
        for (float t = 0; t < seconds; t += Engine.deltaTime) Frame();
    }

    static void Command(string[] words, string line)
    {
        switch (words[0])
        {
            case "tap":
                // Takes the rest of the raw line, so button names with spaces stay whole.
                string name = line.Substring(4).Trim();
                // Picks the first active object with that name whose UIButton is enabled;
                // same-named objects without one are passed over.
                UIButton button = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy)
                    .Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b != null && b.isEnabled);
                if (button == null) Console.WriteLine("no button " + name);
                else button.Tap();
                break;
            case "drag":
                Drag(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4]));
                break;
            case "scroll":
                Scroll(float.Parse(words[1]));
                break;
            case "key":
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Frame();
                break;
            case "answer":
                if (AndroidRateUsPopUp.Showing == null) Console.WriteLine("no dialog");
                else AndroidRateUsPopUp.Showing.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), words[1]));
                break;
            case "wait":
                Run(float.Parse(words[1]));
                break;
            case "show":
                Show.Print();
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    // The screen point over the centre of board cell (row, col).
    static Vector2 Cell(int row, int col)
    {
        float unit = ControlCenter.Instance.unitBlock;
        Vector3 corner = ControlCenter.Instance.blockPosition[row, col];
        // Treats blockPosition as the cell's top-left corner: half a unit right and half a unit
        // down reaches the centre.
        return Camera.main.WorldToScreenPoint(corner + new Vector3(unit / 2, -unit / 2, 0));
    }

    static void Touch(Vector2 at, TouchPhase phase)
    {
        Input.touches.Clear();
        Input.touches.Add(new Touch { position = at, phase = phase });
        Frame();
        // Cleared again so each touch lasts only that one frame.
        Input.touches.Clear();
    }

    // A finger presses one cell, slides to another over a few frames and lifts.
    static void Drag(int row, int col, int row2, int col2)
    {
        Vector2 from = Cell(row, col), to = Cell(row2, col2);
        Touch(from, TouchPhase.Began);
        const int steps = 8;
        for (int i = 1; i <= steps; i++)
            Touch(new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps), TouchPhase.Moved);
        Touch(to, TouchPhase.Ended);
    }

    // A finger drags the level list by the given screen pixels (up is positive).
    static void Scroll(float pixels)
    {
        UIScrollView view = GameObject.Find("Scroll View").GetComponent<UIScrollView>();
        // World units per screen pixel, turned into the scroll view parent's local units: with
        // orthographicSize 12.7, a 1920-pixel screen and only the root scaled by UiScale, this
        // comes to 1.
        float perPixel = 2 * Camera.main.orthographicSize / Screen.height / view.transform.parent.lossyScale.y;
        const float step = 40;
        // Moves in 40-pixel steps with one frame each, the last step partial: 100 pixels drags 40,
        // 40, then 20.
        for (float done = 0; done < Math.Abs(pixels); done += step)
        {
            view.Drag(new Vector3(0, Math.Sign(pixels) * Math.Min(step, Math.Abs(pixels) - done) * perPixel, 0));
            Frame();
        }
    }
}
