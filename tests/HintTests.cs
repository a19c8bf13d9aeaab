/*
 * Opens a numbered board in Challenge Mode, then checks the hint flow on Easy 46 (the spent count,
 * the arrow's direction and block after each drag, the end scene) and when the hint button glows
 * and the cloud bubble shows on Easy 1.
 */
using System.Linq;
using Xunit;

public class HintTests
{
    static string[] Board(string difficulty, int board)
    {
        return Play.Open("ChallengeMode", difficulty, "tap " + board);
    }

    // The hint shows the solution's first move; overshooting turns the arrow; following the
    // hints frees the prisoner. Easy 46 is 2:2:1, 5:1:3, 4:1:3, 3:3:1, 0:4:4.
    [Fact]
    public void HintsLeadThroughTheShortestSolution()
    {
        string output = Play.Run(Play.Commands(Board("Easy", 46), "tap Hints", "tap Hints", "show", "drag 1 5 4 5", "show", "drag 4 5 3 5", "show",
            "drag 5 1 5 0", "show", "drag 5 3 5 2", "drag 0 4 3 4", "drag 2 0 2 4", "wait 6", "show"));
        // Hints is tapped twice, yet one Flurry endTimedEvent line appears and one hint is spent,
        // 10 down to 9.
        Assert.Equal(1, output.Split('\n').Count(l => l == "java: com.flurry.android.FlurryAgent.endTimedEvent(Hint)"));
        Assert.Contains("HintsLeft: 9\n", Play.Shown(output, 1));
        Assert.Contains("Arrow(Unblock_Hint_Block_Arrow_Down on Block_2)", Play.Shown(output, 1));
        // Block_2 keeps the arrow after the first drag but it now points Up; after the second drag
        // the arrow moves to Block_5 for the solution's next move, 5:1:3, block 5 Left.
        Assert.Contains("Arrow(Unblock_Hint_Block_Arrow_Up on Block_2)", Play.Shown(output, 2));
        Assert.Contains("Arrow(Unblock_Hint_Block_Arrow_Left on Block_5)", Play.Shown(output, 3));
        Assert.Contains("Arrow(Unblock_Hint_Block_Arrow_Left on Block_4)", Play.Shown(output, 4));
        Assert.Contains("scene: GameOverScene", Play.Shown(output, 5));
    }

    // TOTAL_MOVES + 3 moves without a hint make the button glow, and the cloud bubble pops up
    // only the first time ever.
    [Fact]
    public void TooManyMovesMakeTheHintButtonGlow()
    {
        string[] fourMoves = { "drag 2 3 3 3", "drag 3 3 2 3", "drag 2 3 3 3", "drag 3 3 2 3" };
        string output = Play.Run(Play.Commands(Board("Easy", 1), fourMoves.Take(3), "show", fourMoves.Skip(3), "show", "wait 6", "show",
            "tap Reset", fourMoves, "show"));
        // Three moves leave the glow off and the fourth turns on glow and bubble; after wait 6
        // both are hidden, and after Reset four moves bring back the glow alone.
        Assert.DoesNotContain("HintGlow: shown", Play.Shown(output, 1));
        Assert.Contains("HintGlow: shown", Play.Shown(output, 2));
        Assert.Contains("CloudPopUpForHint: shown", Play.Shown(output, 2));
        Assert.DoesNotContain("HintGlow: shown", Play.Shown(output, 3));
        Assert.DoesNotContain("CloudPopUpForHint: shown", Play.Shown(output, 3));
        Assert.Contains("HintGlow: shown", Play.Shown(output, 4));
        Assert.DoesNotContain("CloudPopUpForHint: shown", Play.Shown(output, 4));
    }
}
