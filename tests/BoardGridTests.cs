/*
 * Builds BoardGrids from a two-block board, a prisoner on row 2 and a blocker on column 4, and
 * checks the cells they mark, the hash string, equality by block places and the move read off two
 * grids.
 */
using System.Collections.Generic;
using Xunit;

// The grid rules that moves and hints rest on (ControlCenter.BoardGrid).
[Collection("Game statics")]
public class BoardGridTests
{
    static List<Block> Blocks(int prisonerX, int verticalY)
    {
        return new List<Block>
        {
            new Block(prisonerX, 2, 0, true, BoardData.TileKind.Prisoner, 2),
            new Block(4, verticalY, 1, false, BoardData.TileKind.Blocker, 3),
        };
    }

    [Fact]
    public void RenderNewGridMarksEveryCoveredCell()
    {
        ControlCenter.BoardGrid grid = ControlCenter.BoardGrid.RenderNewGrid(Blocks(1, 0));
        // Cells are indexed [y, x], and the prisoner's cells read Blocker like any other block: it
        // covers [2,1] and [2,2], and the vertical block runs from [0,4] to [2,4] with [3,4] left
        // empty.
        Assert.Equal(BoardData.TileKind.Blocker, grid.grid[2, 1]);
        Assert.Equal(BoardData.TileKind.Blocker, grid.grid[2, 2]);
        Assert.Equal(BoardData.TileKind.Blocker, grid.grid[0, 4]);
        Assert.Equal(BoardData.TileKind.Blocker, grid.grid[2, 4]);
        Assert.Equal(BoardData.TileKind.Empty, grid.grid[3, 4]);
        Assert.Equal(BoardData.TileKind.Empty, grid.grid[2, 0]);
        // Each block adds x,y,id and a colon: the prisoner at (1,2) with id 0 gives 1,2,0: and the
        // blocker at (4,0) with id 1 gives 4,0,1:.
        Assert.Equal("1,2,0:4,0,1:", grid.hashString);
    }

    [Fact]
    public void EqualsComparesBlockPlacesOnly()
    {
        ControlCenter.BoardGrid a = ControlCenter.BoardGrid.RenderNewGrid(Blocks(1, 0));
        ControlCenter.BoardGrid b = ControlCenter.BoardGrid.RenderNewGrid(Blocks(1, 0));
        ControlCenter.BoardGrid c = ControlCenter.BoardGrid.RenderNewGrid(Blocks(2, 0));
        Assert.True(a.Equals(b));
        Assert.Equal(a.GetHashCode(), b.GetHashCode());
        Assert.False(a.Equals(c));
        Assert.False(a.Equals("not a grid"));
    }

    [Fact]
    public void ComputeMoveNamesTheBlockDistanceAndDirection()
    {
        ControlCenter.BoardGrid before = ControlCenter.BoardGrid.RenderNewGrid(Blocks(1, 0));
        int id, distance;
        BoardData.Direction dir;
        before.ComputeMove(ControlCenter.BoardGrid.RenderNewGrid(Blocks(3, 0)), out id, out distance, out dir);
        // Moving the prisoner from x 1 to x 3 reads as block 0, distance 2, Right; a move down the
        // rows, y 0 to 3, reads as Down.
        Assert.Equal(0, id); Assert.Equal(2, distance); Assert.Equal(BoardData.Direction.Right, dir);
        before.ComputeMove(ControlCenter.BoardGrid.RenderNewGrid(Blocks(0, 0)), out id, out distance, out dir);
        Assert.Equal(BoardData.Direction.Left, dir); Assert.Equal(1, distance);
        before.ComputeMove(ControlCenter.BoardGrid.RenderNewGrid(Blocks(1, 3)), out id, out distance, out dir);
        Assert.Equal(1, id); Assert.Equal(3, distance); Assert.Equal(BoardData.Direction.Down, dir);
        before.ComputeMove(before, out id, out distance, out dir);
        Assert.Equal(BoardData.Direction.None, dir); Assert.Equal(0, distance);
    }
}
