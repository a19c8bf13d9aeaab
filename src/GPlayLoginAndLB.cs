/*
 * Connects the app to Google Play Games, tracks connection and leaderboard state in static flags,
 * and shows or submits scores for one leaderboard. Initialize must run before scores can reach the
 * service, because its player_connected handler sets the flag that SubmitScore checks. That
 * handler also records the current player and then starts push registration. A score submitted
 * while disconnected is held in ControlCenter.LastScore and is sent ahead of the next score once
 * the player is connected.
 */
using UnityEngine;

public class GPlayLoginAndLB : MonoBehaviour
{
    public static GPlayLoginAndLB Instance = null;

    private const string LEADERBOARD_NAME = "SAIL LEADERBOARD";

    private const string LEADERBOARD_ID = "CgkIqcKm66kfEAIQAA";

    public static bool isGplayConnected = false;

    public static bool isLeaderBoardLoaded = false;

    public static GooglePlayerTemplate currentPlayer;

    private void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        SA_Singleton<GooglePlayConnection>.instance.connect();
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", (e) =>
        {
            GPlayLoginAndLB.isGplayConnected = true;
            currentPlayer = SA_Singleton<GooglePlayManager>.instance.player;
            // Push registration starts only after a player is known, because PushUI.OnRegistered
            // stores the device token under currentPlayer.name.
            PushUI.Instance.RegisterForPush();
        });
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", (e) =>
        {
            GPlayLoginAndLB.isGplayConnected = false;
        });
        SA_Singleton<GooglePlayManager>.instance.addEventListener("leaderboards_loaded", (e) =>
        {
            GPlayLoginAndLB.isLeaderBoardLoaded = true;
        });
        SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
    }

    public void ShowLeaderBoard()
    {
        SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }

    public void SubmitScore(int score)
    {
        if (isGplayConnected)
        {
            // A nonzero LastScore is a score that was saved while offline. For example, if 120 was
            // stored offline, it is sent here and LastScore is reset to 0, and then the new score
            // follows.
            if (ControlCenter.Instance.LastScore != 0)
            {
                SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_NAME, ControlCenter.Instance.LastScore);
                ControlCenter.Instance.LastScore = 0;
            }
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, score);
        }
        else
        {
            // Only the latest offline score is kept, since each call overwrites the previous one.
            ControlCenter.Instance.LastScore = score;
        }
    }

    public void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
    }
}
