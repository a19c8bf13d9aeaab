using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Breadth-first search over board states for the shortest way to free the prisoner; the moves are
/// stored as hints.
/// </summary>
public class SolverAlgorithm
{	
	public static HashSet<ControlCenter.BoardGrid> visited;
	public static int counter = 1;
	public static Queue<ControlCenter.BoardGrid> queue;
	
	public static List<string> solution;
	public static ControlCenter.BoardGrid winningBoard;
	public static ControlCenter.BoardGrid entryBoard;
	
	public static List<ControlCenter.BoardGrid> prevMoves;
	public static int prisonerIdx;
	
	/// <summary>
	/// Index in prevMoves of the board now being expanded; it rises by one for each board dequeued,
	/// in the same order boards were added.
	/// </summary>
	public static int count;
	//Checks whether the character is in last table for the solution to get winner board 
	public static int AddForInspection(List<Block> blocks, BoardData.Direction dir, Block currBlock, int count)
	{
		//put the blocks in a list to create a new grid
		List<Block> listOfBlocks = new List<Block>();
		// The list is copied because the caller keeps changing its block list while it tries
		// further moves.
		listOfBlocks.AddRange(blocks);
		
		//Create a new grid for all the blocks
		ControlCenter.BoardGrid board = ControlCenter.BoardGrid.RenderNewGrid(listOfBlocks);
		board.prev = count; //Assigns the previous grid for tracking in hash table
		
		//If visited skip adding it to the hash table
		if(visited.Contains(board))
		{
			return 0;
		}

		//prevMoves is used to store the previous grid and its blocks to recreate the moves
		prevMoves.Add(board);
		
		//for getting all the blockss total solutions till now
		visited.Add(board);
		
		//enque the only new grids we have created to pass it to the next block for inspection
		queue.Enqueue(board);
			
		counter++;

		//Checks whether the prisoner has space to be there and hence it will fit in the spot and 
		//possibly win the game
		bool fitsInSpot = true;
		// The grid is 6 wide; every cell from the prisoner's right end to the edge must be empty.
		for (int x = board.blocks[prisonerIdx].x + board.blocks[prisonerIdx].length; x < ControlCenter.SIZE; x++) {
			if (board.grid[board.blocks[prisonerIdx].y, x] != 0) {
				fitsInSpot = false;
			}
		}
		
		//If the prisoner is at the end of the grid then create a winbard
		//which will be used to store the final boards solution
		if (fitsInSpot) {
			// The previous board's hash string holds each block's "x,y" separated by ':', indexed
			// by block id.
			string[] blocksInfo = prevMoves[board.prev].hashString.Split(':');

			//creates the win board to show the final solution
			if (currBlock.isHorizontal) {
				prevMoves[board.prev].blocks[currBlock.id] = new Block(int.Parse(blocksInfo[currBlock.id].Split(',')[0]), currBlock.y, currBlock.id, true, currBlock.kind, currBlock.length);
			}
			else {
				prevMoves[board.prev].blocks[currBlock.id] = new Block(currBlock.x, int.Parse(blocksInfo[currBlock.id].Split(',')[1]), currBlock.id, false, currBlock.kind,currBlock.length);
			}
			winningBoard = board;
			return 1;
			
		}		
		return 2;
	}
	
	//For providing hint on the map
	public static void PostSolve()
	{
		solution = new List<string>();
		ControlCenter.Instance.HintMoves = new List<BoardData.Move>();
		
		int blockId, offset;
		BoardData.Direction direction = BoardData.Direction.None;
		ControlCenter.BoardGrid previous;
		ControlCenter.BoardGrid current = winningBoard;
		
		while(true)
		{
			//Once reaches to the board growns intial position stop
			if(current.Equals(entryBoard))
			{
				break;
			}
			
			//keep recursively going back to the intial board and the number boards as the moves needed to 
			//reach this solution.
			previous = prevMoves[current.prev];
			
			previous.ComputeMove(current,out blockId,out offset, out direction);
			
			//Provides the moves information to the board
			solution.Insert(0, "ID:"+blockId+ " "+ direction.ToString() +" "+ offset);
			
			ControlCenter.Instance.HintMoves.Insert(0, new BoardData.Move(blockId, offset, direction));
			
			//Keep looping to till the intial position is reached
			current = previous;
		}
		
		for(int i = 0; i < solution.Count; i++)
		{
			Debug.Log(solution[i]);
		}
		
		ControlCenter.Instance.isHint = false;
	}
	
	//For providing the hint of the solution from the entry position on the board
	public static void BFS()
	{
		Debug.Log ("!!!!!!!!!");
		for (int x = 0; x < entryBoard.blocks.Count; x++) {
			if (entryBoard.blocks [x].kind == BoardData.TileKind.Prisoner) {
				prisonerIdx = x;
				break;
			}
		}
		
		// Expects entryBoard, queue, visited and prevMoves to be seeded before this runs, with
		// count lined up with prevMoves.
		while (queue.Count > 0) {
			//extracts the blocks from the queue and assign it to the extracted blocksgrid
			ControlCenter.BoardGrid boardGrid = queue.Dequeue ();
			ControlCenter.BoardGrid extractedBoardGrid = boardGrid;
			
			//Marks the grid with the index of the board being inspected
			extractedBoardGrid.prev = count;
			
			//Extracted board gridd as the number of blocks on the board
			for (int i = 0; i < boardGrid.blocks.Count; i++) {
				if (extractedBoardGrid.blocks [i].isHorizontal) {
					
					Block currentBlockExtractPos = extractedBoardGrid.blocks [i];
					//Prepare for new block grid with its varius left position that determines the new block grid and direction
					//direction left
					for (int pos = 1; pos < ControlCenter.SIZE; pos++) {
						int nextPos = currentBlockExtractPos.x - pos;
						// Sliding stops at the first occupied cell or the grid edge, so every
						// distance from 1 upward is tried as its own move.
						if (nextPos >= 0 && boardGrid.grid [extractedBoardGrid.blocks [i].y, nextPos] == 0) {
							extractedBoardGrid.blocks [i] = new Block (nextPos, extractedBoardGrid.blocks [i].y, extractedBoardGrid.blocks [i].id, extractedBoardGrid.blocks [i].isHorizontal, extractedBoardGrid.blocks [i].kind,extractedBoardGrid.blocks[i].length);
							
							int canWin = AddForInspection (extractedBoardGrid.blocks, BoardData.Direction.Left, extractedBoardGrid.blocks [i], count);
							if (canWin == 1) {
								return;
							}
							
						} 
						else
						{
							break;
						}
					}
					
					//Prepare for new block grid with its different right position that determines the new block grid and direction
					//direction right
					for (int pos = 1; pos < ControlCenter.SIZE; pos++) {
						// First cell past the block's right end after moving pos; e.g. x 2, length
						// 2, pos 1 checks column 4.
						int nextPos = currentBlockExtractPos.x + pos - 1 + currentBlockExtractPos.length;
						
						if(nextPos < ControlCenter.SIZE && boardGrid.grid[extractedBoardGrid.blocks[i].y, nextPos] == 0)
						{
							
							extractedBoardGrid.blocks [i] = new Block (currentBlockExtractPos.x + pos, extractedBoardGrid.blocks [i].y, extractedBoardGrid.blocks [i].id, extractedBoardGrid.blocks [i].isHorizontal, extractedBoardGrid.blocks [i].kind,extractedBoardGrid.blocks[i].length);
							int canWin = AddForInspection (extractedBoardGrid.blocks, BoardData.Direction.Right, extractedBoardGrid.blocks [i], count);
							
							if (canWin == 1) {
								return;
							}
						} else {
							break;
						}
					}
					
					// Restores the block before the next block is tried, so each new board differs
					// from the dequeued one by a single move.
					extractedBoardGrid.blocks [i] = currentBlockExtractPos;
				}
				
				else
				{
					
					Block currentBlockExtractPos = extractedBoardGrid.blocks [i];
					
					//For vertical
					//Prepare for new block grid with its various top position that determines the new block grid and direction
					//direction up
					for (int pos = 1; pos < ControlCenter.SIZE; pos++) {
						
						
						int nextPos = currentBlockExtractPos.y - pos;
						if (nextPos >= 0 && boardGrid.grid [nextPos, extractedBoardGrid.blocks [i].x] == 0) {
							extractedBoardGrid.blocks [i] = new Block (extractedBoardGrid.blocks [i].x, nextPos, extractedBoardGrid.blocks [i].id, extractedBoardGrid.blocks [i].isHorizontal, extractedBoardGrid.blocks [i].kind,extractedBoardGrid.blocks[i].length);
							
							
							int canWin = AddForInspection (extractedBoardGrid.blocks, BoardData.Direction.Up, extractedBoardGrid.blocks [i], count);
							if (canWin == 1) {
								return;
							}
							
						} else {
							break;
						}
					}
					
					
					//Prepare for new block grid with its different bottom position that determines the new block grid and direction
					//direction down
					for (int pos = 1; pos < ControlCenter.SIZE; pos++) {
						int nextPos = currentBlockExtractPos.y + pos - 1 + currentBlockExtractPos.length;
						
						if(nextPos < ControlCenter.SIZE && boardGrid.grid[nextPos, extractedBoardGrid.blocks[i].x] == 0)
						{
							
							extractedBoardGrid.blocks [i] = new Block (extractedBoardGrid.blocks [i].x, currentBlockExtractPos.y + pos, extractedBoardGrid.blocks [i].id, extractedBoardGrid.blocks [i].isHorizontal, extractedBoardGrid.blocks [i].kind,extractedBoardGrid.blocks[i].length);
							
							
							int canWin = AddForInspection (extractedBoardGrid.blocks, BoardData.Direction.Down, extractedBoardGrid.blocks [i], count);
							if (canWin == 1) {
								return;
							}
						} else {
							break;
						}
					}
					//Reattach the set blocks
					extractedBoardGrid.blocks [i] = currentBlockExtractPos;
				}	
			}
			count++;
		}
	}
}
