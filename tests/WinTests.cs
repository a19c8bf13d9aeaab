/*
 * Checks what winning a board does: the score card, loading the next board, the records kept and
 * the leaderboard, mostly through full game runs built from Win. LeaderboardRuleTests instead
 * drives GPlayLoginAndLB in-process and captures Console output to see what is submitted; it
 * shares static state, so it runs in the Game statics collection.
 */
using System.IO;
using System.Linq;
using Xunit;

public class WinTests
{
    /// <summary>
    /// Opens the given easy board with the tutorial off, plays its stored solution, and waits for
    /// the win to finish.
    /// </summary>
    static string[] Win(string mode, int board)
    {
        return Play.Commands(Play.Open(mode, "Easy", "tap " + board), Play.SolutionDrags("EasyBoards", board), "wait 6");
    }

    // A perfect run earns three stars and the high-score stamp; Next loads board 2; a long
    // run earns one star and keeps the better record.
    [Fact]
    public void ChallengeWinScoresAndKeepsTheBestRecord()
    {
        // Twelve drags move one block back and forth and leave it where it started, which adds
        // moves without changing the board.
        string[] longRun = Enumerable.Range(0, 12).Select(i => i % 2 == 0 ? "drag 2 3 3 3" : "drag 3 3 2 3").ToArray();
        // After Next loads board 2, Left is tapped, and board 1's solution is then played after
        // the twelve extra drags.
        string output = Play.Run(Play.Commands(Win("ChallengeMode", 1), "show", "tap Next", "show", "tap Left",
            longRun, Play.SolutionDrags("EasyBoards", 1), "wait 6", "show", "tap ScoreCardReset", "show"));
        string perfect = Play.Shown(output, 1);
        Assert.Contains("scene: GameOverScene", perfect);
        Assert.Contains("sprites: ScoreCardHABG, ScoreCardCanvas, SparkleStar1, SparkleStar2, SparkleStar3, PerfectBanner, HSStamp\n", perfect);
        Assert.Matches("MoveBonusLabel: 50\n", perfect);
        // The score is matched by pattern because only its leading 5 and its four-digit length are
        // fixed.
        Assert.Matches("ScoreBonusLabel: 5[0-9]{3}\n", perfect);
        Assert.Matches("play: score 5[0-9]{3} submitted to CgkIqcKm66kfEAIQAA", output);
        Assert.Contains("PuzzleCountLabel: 2\n", Play.Shown(output, 2));
        string slow = Play.Shown(output, 3);
        Assert.Contains("sprites: ScoreCardHABG, ScoreCardCanvas, SparkleStar1, ClearedBanner, HSStampStatic\n", slow);
        // The high score keeps the perfect run's value after the one-star win.
        Assert.Matches("HighScoreLabel: 5[0-9]{3}\n", slow);
        Assert.Contains("MoveBonusLabel: 0\n", slow);
        Assert.Contains("Best: 1\n", Play.Shown(output, 4));
    }

    // The leaderboard shows the submitted total.
    [Fact]
    public void LeaderboardShowsTheSubmittedTotal()
    {
        string output = Play.Run(Play.Commands(Win("ChallengeMode", 1), "tap ScoreCardHome", "tap Leaderboard"));
        // The submitted total is read from the run's own output so that the leaderboard line can
        // be compared with it.
        string total = System.Text.RegularExpressions.Regex.Match(output, "play: score ([0-9]+) submitted").Groups[1].Value;
        Assert.Contains("play: leaderboard CgkIqcKm66kfEAIQAA: " + System.Environment.UserName + " " + total + "\n", output);
    }

    // In relax mode a won board loads the next by itself.
    [Fact]
    public void RelaxWinLoadsTheNextBoard()
    {
        string output = Play.Run(Play.Commands(Win("RelaxMode", 1), "show"));
        Assert.Contains("scene: GamePlayScene", Play.Shown(output));
        Assert.Contains("PuzzleCountLabel: 2\n", Play.Shown(output));
        Assert.DoesNotContain("Count:", Play.Shown(output));
    }
}

[Collection("Game statics")]
public class LeaderboardRuleTests
{
    // A score made while not signed in is held and sent with the next one.
    [Fact]
    public void AnOfflineScoreIsHeldAndSentWithTheNext()
    {
        UnityEngine.GameObject go = new UnityEngine.GameObject("LeaderboardRule");
        ControlCenter.Instance = go.AddComponent<ControlCenter>();
        GPlayLoginAndLB login = go.AddComponent<GPlayLoginAndLB>();
        StringWriter printed = new StringWriter();
        TextWriter old = System.Console.Out;
        System.Console.SetOut(printed);
        // Console output is redirected so the printed lines can be checked, and the finally block
        // restores it even if an assert fails.
        try
        {
            GPlayLoginAndLB.isGplayConnected = false;
            login.SubmitScore(700);
            Assert.Equal(700, ControlCenter.Instance.LastScore);
            // While not connected, the score is only held in LastScore and nothing is printed.
            Assert.Equal("", printed.ToString());
            GPlayLoginAndLB.isGplayConnected = true;
            login.SubmitScore(900);
        }
        finally { System.Console.SetOut(old); }
        Assert.Contains("play: score 700 submitted to SAIL LEADERBOARD", printed.ToString());
        Assert.Contains("play: score 900 submitted to CgkIqcKm66kfEAIQAA", printed.ToString());
        // Sending the held score along with the next one clears LastScore to 0.
        Assert.Equal(0, ControlCenter.Instance.LastScore);
    }
}

public class LastBoardTests
{
    // Next on a won board 59 loads board 60; in relax mode a won board 59 loads board 60 and a
    // won board 60 ends in the menu.
    [Fact]
    public void TheLastBoardIsReachedAndEndsTheList()
    {
        // Board 59 is reached by scrolling 900 first; in relax mode each win loads the next board
        // by itself, so board 60 is played straight after 59.
        string output = Play.Run(Play.Commands(Play.Open("ChallengeMode", "Easy", "scroll 900", "tap 59"),
            Play.SolutionDrags("EasyBoards", 59), "wait 6", "tap Next", "show", "tap Home", "tap Play", "tap RelaxMode", "tap Easy",
            "scroll 900", "tap 59", Play.SolutionDrags("EasyBoards", 59), "wait 3", "show", Play.SolutionDrags("EasyBoards", 60), "wait 3", "show"));
        Assert.Contains("PuzzleCountLabel: 60\n", Play.Shown(output, 1));
        Assert.Contains("PuzzleCountLabel: 60\n", Play.Shown(output, 2));
        Assert.Contains("scene: MainMenuScene", Play.Shown(output, 3));
    }
}
