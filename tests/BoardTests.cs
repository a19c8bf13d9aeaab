/*
 * Plays board 1 of Easy through Play's command scripts and asserts on the text of each show:
 * labels, the grid after F1, the Right, Left, Reset and Home buttons, and which drags move a block
 * and add to the count.
 */
using System.Linq;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Opening Challenge Mode on Easy and tapping board 1 is built once and put ahead of each
    /// test's own commands.
    /// </summary>
    static readonly string[] EasyOne = Play.Open("ChallengeMode", "Easy", "tap 1");

    // Board 1 of Easy is drawn from its row; Right, Left, Reset and Home.
    [Fact]
    public void BoardOneLoadsAndTheButtonsChangeBoards()
    {
        string output = Play.Run(Play.Commands(EasyOne, "show", "key F1", "tap Right", "show", "tap Left", "show", "tap Left", "show",
            "drag 2 3 3 3", "tap Reset", "show", "tap Home", "show"));
        string board = Play.Shown(output, 1);
        foreach (string label in new[] { "PuzzleCountLabel: 1\n", "BoardDifficultyLabel: Easy\n", "Count: 0\n", "HintsLeft: 10\n" })
            Assert.Contains(label, board);
        Assert.Contains("> key F1\n" + Play.Grid((string)Play.Row("EasyBoards", 1)[0]), output);
        string blocksOne = Blocks(board);
        Assert.Contains("PuzzleCountLabel: 2\n", Play.Shown(output, 2));
        Assert.NotEqual(blocksOne, Blocks(Play.Shown(output, 2)));
        Assert.Contains("PuzzleCountLabel: 1\n", Play.Shown(output, 3));
        // The second Left, already on board 1, leaves the same blocks, and Reset after a drag
        // restores them with the count back at 0.
        Assert.Equal(blocksOne, Blocks(Play.Shown(output, 4)));
        Assert.Equal(blocksOne, Blocks(Play.Shown(output, 5)));
        Assert.Contains("Count: 0\n", Play.Shown(output, 5));
        Assert.Contains("scene: MainMenuScene", Play.Shown(output, 6));
    }

    static string Blocks(string shown) { return shown.Split('\n').First(l => l.StartsWith("blocks:")); }

    // Drags along the axis snap and count; blocked, sideways and same-cell drags do not.
    [Fact]
    public void DragsMoveBlocksWithinTheGrid()
    {
        string output = Play.Run(Play.Commands(EasyOne, "drag 2 3 2 5", "drag 2 3 2 3", "show", "drag 2 0 2 4", "show", "drag 2 3 4 3", "show"));
        Assert.Contains("Count: 0\n", Play.Shown(output, 1));
        // The drag from 2,3 to 2,5 and the same-cell drag both leave Block_4 at 2,3 and the count
        // at 0; the drag from 2,0 to 2,4 stops Block_0 at 2,1.
        Assert.Contains(" Block_4@2,3 ", Play.Shown(output, 1));
        Assert.Contains("Count: 1\n", Play.Shown(output, 2));
        Assert.Contains("Block_0@2,1 ", Play.Shown(output, 2));
        Assert.Contains("Count: 2\n", Play.Shown(output, 3));
        Assert.Contains(" Block_4@3,3 ", Play.Shown(output, 3));
    }
}
