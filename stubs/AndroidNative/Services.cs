// Stand-in for the Android plugin's Google Play services (global namespace): sign-in, the
// leaderboard, cloud push registration and immersive mode. There is no device or Google account
// here: a local player signs in and each answer comes on the next frame, as from the device.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
    static T single;
    public static T instance { get { if (single == null) single = new T(); return single; } }
}

public class CEvent
{
    public readonly string name;
    public CEvent(string name) { this.name = name; }
}

public class EventDispatcher
{
    readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

    public void addEventListener(string eventName, Action<CEvent> handler)
    {
        if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
        listeners[eventName].Add(handler);
    }
    public void addEventListener(string eventName, Action handler) { addEventListener(eventName, e => handler()); }

    // Raised on the next frame, as the device's answers reach the game.
    protected void dispatchNextFrame(string eventName)
    {
        Engine.NextFrame(() =>
        {
            List<Action<CEvent>> list;
            if (listeners.TryGetValue(eventName, out list))
                foreach (Action<CEvent> h in list.ToArray()) h(new CEvent(eventName));
        });
    }
}

public class GooglePlayConnectionResult { }

public class GooglePlayerTemplate
{
    public string name;
}

public class GooglePlayConnection : EventDispatcher
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

    public void connect()
    {
        // Sign-in here always succeeds at once and names the player after the local OS user,
        // whereas a real Google Play sign-in can fail.
        SA_Singleton<GooglePlayManager>.instance.player = new GooglePlayerTemplate { name = Environment.UserName };
        Console.WriteLine("play: player " + Environment.UserName + " signed in");
        dispatchNextFrame("player_connected");
        Engine.NextFrame(() => ActionConnectionResultReceived(new GooglePlayConnectionResult()));
    }
}

public class GooglePlayManager : EventDispatcher
{
    public GooglePlayerTemplate player;
    readonly Dictionary<string, int> best = new Dictionary<string, int>();

    public void LoadLeaderBoards() { dispatchNextFrame("leaderboards_loaded"); }

    public void SubmitScore(string leaderboardName, int score) { Keep(leaderboardName, score); }
    public void SubmitScoreById(string leaderboardId, int score) { Keep(leaderboardId, score); }

    void Keep(string board, int score)
    {
        int old;
        // Only the best score per name is kept, in memory; no score reaches a Google server.
        if (!best.TryGetValue(board, out old) || score > old) best[board] = score;
        Console.WriteLine("play: score " + score + " submitted to " + board + ", best " + best[board]);
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        int score;
        string shown = best.TryGetValue(leaderboardId, out score) ? score.ToString() : "no score";
        Console.WriteLine("play: leaderboard " + leaderboardId + ": " + (player == null ? "?" : player.name) + " " + shown);
    }
}

public class GoogleCloudMessageService : EventDispatcher
{
    public string registrationId { get; private set; }

    /// <summary>
    /// Does nothing here.
    /// </summary>
    public void InitPushNotifications() { }

    public void RgisterDevice()
    {
        // The id comes from a hash of the machine and user names, not from Google.
        registrationId = "device-" + Math.Abs((Environment.MachineName + Environment.UserName).GetHashCode()).ToString("x");
        dispatchNextFrame("cloud_message_service_registration_recived");
    }
}

public class ImmersiveMode
{
    public bool enabled { get; private set; }
    public void EnableImmersiveMode() { enabled = true; }
}
