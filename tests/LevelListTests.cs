/*
 * Drives one game run that wins easy board 1 in challenge mode and then reads five snapshots: the
 * challenge level list before scrolling, after scrolling and after scrolling back, the relax list,
 * and a board opened after scrolling.
 */
using Xunit;

public class LevelListTests
{
    // Stars, the pulsing next level, seen and unseen icons in both modes, and scrolling on
    // past level 48 and back.
    [Fact]
    public void LevelListShowsRecordsAndScrollsToEveryBoard()
    {
        string output = Play.Run(Play.Commands(Play.Open("ChallengeMode", "Easy", "tap 1"),
            Play.SolutionDrags("EasyBoards", 1), "wait 6", "tap ScoreCardHome", "tap Play", "tap ChallengeMode", "tap Easy", "show",
            "scroll 900", "show", "scroll -900", "show", "tap BackButton", "tap BackButton", "tap RelaxMode", "tap Easy", "show",
            "scroll 900", "tap 55", "show"));
        string challenge = Play.Shown(output, 1);
        Assert.Contains("levels: 1 bright *** | 2 dark pulse | 3 dark | ", challenge);
        Assert.Contains("| 48 dark\n", challenge);
        Assert.Contains("arrows: up\n", challenge);
        // Scrolling by 900 moves the first visible entry from 1 to 13 and brings boards up to 60
        // into view, and the arrows line gains down.
        string scrolled = Play.Shown(output, 2);
        Assert.Contains("levels: 13 dark | ", scrolled);
        Assert.Contains("| 49 dark | ", scrolled);
        Assert.Contains("| 60 dark\n", scrolled);
        Assert.Contains("arrows: up down\n", scrolled);
        Assert.Contains("levels: 1 bright *** | 2 dark pulse | ", Play.Shown(output, 3));
        // The relax list marks entries with R and R_dark icons instead of stars, even for board 1,
        // which was won in challenge mode.
        Assert.Contains("levels: 1 R | 2 R_dark | 3 R_dark | ", Play.Shown(output, 4));
        Assert.Contains("PuzzleCountLabel: 55\n", Play.Shown(output, 5));
    }
}
