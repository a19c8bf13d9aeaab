/*
 * Checks BoardData against the raw board rows: board 1 of Easy block by block and move by move,
 * sixty boards in each of four difficulties, and a SqliteException for a difficulty with no table.
 * Sharing the Game statics collection keeps xUnit from running these tests alongside other tests
 * in that collection.
 */
using System;
using System.Linq;
using Xunit;

// The board database as BoardData reads it through the SQLite stand-in.
[Collection("Game statics")]
public class BoardDataTests
{
    [Fact]
    public void ReadsBoardOneOfEasyAsItsRowGives()
    {
        object[] row = Play.Row("EasyBoards", 1);
        BoardData.Board board = BoardData.Instance.getBoardData(1, "Easy", "puzzledb");
        string[] blocks = ((string)row[0]).Split(',');
        Assert.Equal(blocks.Length, board.blocks.Count);
        for (int i = 0; i < blocks.Length; i++)
        {
            // The part after ':' is a cell index on a grid six wide: index 14 gives x = 14 % 6 = 2
            // and y = 14 / 6 = 2.
            int pos = int.Parse(blocks[i].Split(':')[1]);
            Assert.Equal(pos % 6, board.blocks[i].x);
            Assert.Equal(pos / 6, board.blocks[i].y);
            Assert.Equal(i, board.blocks[i].id);
        }
        Assert.Equal(BoardData.TileKind.Prisoner, board.blocks[0].kind);
        // Directions are written back as Down 1, Up 2, Left 3 and anything else 4, and the text
        // must match the row's second column.
        Assert.Equal((string)row[1], string.Join(",", board.solution.Select(m =>
            m.id + ":" + m.distance + ":" + (m.dir == BoardData.Direction.Down ? 1 : m.dir == BoardData.Direction.Up ? 2 : m.dir == BoardData.Direction.Left ? 3 : 4))));
        Assert.Equal((int)row[2], board.totalMoves);
        Assert.Equal(board.solution.Count - 1, board.totalMoves);
    }

    [Fact]
    public void EveryDifficultyHoldsSixtyBoards()
    {
        foreach (string d in new[] { "Easy", "Normal", "Hard", "Expert" })
            Assert.Equal(60, BoardData.Instance.getTotalBoardsInCurrentDifficulty(d, "puzzledb"));
    }

    [Fact]
    public void AMissingTableComesOutAsTheGamesSqliteException()
    {
        Assert.Throws<SqliteException>(() => BoardData.Instance.getTotalBoardsInCurrentDifficulty("Impossible", "puzzledb"));
    }
}
