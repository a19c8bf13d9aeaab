/*
 * Exercises the hint solver in-process: it builds blocks, runs the breadth-first search, and reads
 * the hint moves the solver leaves on ControlCenter. The tests share static state, so they sit in
 * the Game statics collection and do not run in parallel with other tests in it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The hint solver's rules (SolverAlgorithm2), seeded as SceneChange.Hint seeds it.
[Collection("Game statics")]
public class SolverTests
{
    /// <summary>
    /// Each call resets the static search and creates a new ControlCenter before searching; after
    /// PostSolve, isHint is cleared and HintMoves holds the result.
    /// </summary>
    static List<BoardData.Move> Solve(params Block[] blocks)
    {
        ControlCenter.Instance = new UnityEngine.GameObject("SolverRule").AddComponent<ControlCenter>();
        ControlCenter.Instance.isHint = true;
        SolverAlgorithm2.search = new SolverAlgorithm2.Search();
        SolverAlgorithm2.search.GetInit(blocks.ToList());
        SolverAlgorithm2.currentState = SolverAlgorithm2.State.None;
        SolverAlgorithm2.search.FindKey();
        // The starting position is a deep copy of init, and it is enqueued and recorded as seen
        // before BFS begins.
        SolverAlgorithm2.POS start = SolverAlgorithm2.search.init.CreateDeepCopy(SolverAlgorithm2.search.init);
        SolverAlgorithm2.search.bfs.Enqueue(start);
        SolverAlgorithm2.search.Store.Add(start);
        SolverAlgorithm2.search.keep.Add(start);
        SolverAlgorithm2.search.icount = 0;
        SolverAlgorithm2.search.BFS();
        SolverAlgorithm2.PostSolve();
        Assert.False(ControlCenter.Instance.isHint);
        return ControlCenter.Instance.HintMoves;
    }

    static Block Prisoner(int x) { return new Block(x, 2, 0, true, BoardData.TileKind.Prisoner, 2); }

    [Fact]
    public void PostSolveGivesTheShortestMovesInPlayOrder()
    {
        // The vertical blocker in column 3 covers rows 1 and 2, so it moves down 2 to clear row 2;
        // then the prisoner at x 0 moves right 4 until its far end reaches column 5.
        List<BoardData.Move> moves = Solve(Prisoner(0), new Block(3, 1, 1, false, BoardData.TileKind.Blocker, 2));
        Assert.Equal(SolverAlgorithm2.State.Solved, SolverAlgorithm2.currentState);
        Assert.Equal(new[] { "1:2:Down", "0:4:Right" }, moves.Select(m => m.id + ":" + m.distance + ":" + m.dir).ToArray());
    }

    [Fact]
    public void TheTargetIsOutOnlyWhenItsFarEndReachesTheEdge()
    {
        // A three-long target leaves at x 3; a horizontal block elsewhere is not the target.
        List<BoardData.Move> moves = Solve(new Block(4, 0, 0, true, BoardData.TileKind.Blocker, 2), new Block(0, 2, 1, true, BoardData.TileKind.Prisoner, 3));
        // outind is 1, the index of the prisoner, and not 0, the horizontal blocker listed first.
        Assert.Equal(1, SolverAlgorithm2.search.outind);
        Assert.Equal(new[] { "1:3:Right" }, moves.Select(m => m.id + ":" + m.distance + ":" + m.dir).ToArray());
    }

    [Fact]
    public void ABlockedBoardGivesNoHint()
    {
        // A three-long vertical block in column 5, held by a fixed block below, never leaves row 2.
        List<BoardData.Move> moves = Solve(Prisoner(0), new Block(5, 1, 1, false, BoardData.TileKind.Blocker, 3),
            new Block(4, 0, 2, true, BoardData.TileKind.Blocker, 2), new Block(5, 4, 3, false, BoardData.TileKind.Blocker, 2));
        Assert.Equal(SolverAlgorithm2.State.NotSolved, SolverAlgorithm2.currentState);
        Assert.Empty(moves);
    }
}
