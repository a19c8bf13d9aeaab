/*
 * Drags one puzzle block along its own axis, snaps it to a board cell, and loads board layouts
 * from an SQLite database. Update reacts only while ControlCenter marks this object as
 * currentBlock. A moving first touch goes to OnBlockDrag, and an ended touch goes to
 * OnBlockPressEnd. OnBlockPress has to run before a drag, because it sets the drag limits, offSet
 * and the starting cell that the later steps read. After the snap tween, TweenOnComplete either
 * counts a move or finishes the board when the prisoner reaches the exit column. BoardData turns
 * the stored comma lists into Block and Move objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using System;

public class BlockController : MonoBehaviour {

	/// <summary>
	/// Holds the grid cell, length, axis and drag limits. For vertical blocks the Clamp call takes
	/// maxPoint as its lower bound, so maxPoint must be the smaller y value.
	/// </summary>
	public Block blockData;
	private Vector3 currentPosition;
	/// <summary>
	/// World-space gap between the block and the touch at press time, so the block does not jump to
	/// put its origin under the finger.
	/// </summary>
	private Vector3 offSet;
	private Vector2 currPoint;

	
	
	public GameObject tap_wave;
	public static bool isTouched;

	public BlockController Instance;

	/// <summary>
	/// Turns the particle emitter on for 0.6 seconds. OnBlockPress starts it by name, and only for
	/// prisoner blocks.
	/// </summary>
	IEnumerator Tap_Wave()
	{
		tap_wave.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(0.6f);
		tap_wave.GetComponent<ParticleEmitter>().emit = false;
	}

	// Use this for initialization
	void Start () {
		Instance = this;

		// Any horizontal block in row 2 becomes the prisoner, whatever type it was loaded with.
		// For example, a type 3 block at pos 13 on a 6-wide board sits at y=2 and is promoted.
		if(blockData.y == 2 && blockData.isHorizontal)
		{
			blockData.isPrisoner = true;
		}
	}



	/// <summary>
	/// Converts the touch to world space and adds offSet. Only the block's own axis follows the
	/// finger, clamped to the limits from OnBlockPress, while the other axis and z stay at the
	/// current local values.
	/// </summary>
	private void OnBlockDrag (Vector2 pos) {
		


		currPoint = pos;
		currentPosition = Camera.main.ScreenToWorldPoint(currPoint) + offSet;
		currentPosition.z = transform.localPosition.z;
		if (blockData.isHorizontal) {
			currentPosition.x = Mathf.Clamp (currentPosition.x, blockData.minPoint, blockData.maxPoint);
			currentPosition.y = transform.localPosition.y;
			transform.localPosition=currentPosition;
	
		} else {
			// The arguments are swapped compared with the horizontal case, because for vertical
			// blocks minPoint holds the larger y.
			currentPosition.y = Mathf.Clamp (currentPosition.y, blockData.maxPoint, blockData.minPoint);
			currentPosition.x = transform.localPosition.x;
			transform.localPosition=currentPosition;

		}
	}

	/// <summary>
	/// Finds the cell under the released block, rebuilds the shared TileGrid, and tweens the block
	/// onto that cell's stored position. It also drives the hint arrows when the hint scene is
	/// active.
	/// </summary>
	private void OnBlockPressEnd () {
	

		transform.DOScale (Vector3.one, 0.1f).OnComplete(delegate() {
			transform.DOPunchScale (new Vector3(0.009f,0.009f,0.009f), 0.55f, 1, 0.2f);

		});

		RaycastHit hit;
		// Ray origin is half a unit right of and half a unit below the block's local position.
		// With unitBlock 1, a block at (2, -3) casts from (2.5, -3.5).
		Vector3 pos = new Vector3 (transform.localPosition.x + ControlCenter.Instance.unitBlock / 2, transform.localPosition.y - ControlCenter.Instance.unitBlock / 2, transform.localPosition.z);
		Physics.Raycast (pos, Vector3.forward,out hit,10);
		// If the ray hits nothing, the method returns before the grid is rebuilt or the block
		// snaps, so the block stays where it was dropped.
		if (hit.transform == null) {
			return;
		}
		if(hit.transform.gameObject.CompareTag ("Tiles"))
		{
			// The tile's name carries its cell: the first character is read as the row (y), the
			// second as the column (x), each a single digit.
			blockData.x = Convert.ToInt32 (hit.transform.name.Substring(1,1));

			blockData.y = Convert.ToInt32 (hit.transform.name.Substring(0,1));

		
		}
		// The grid is rebuilt from blocksOnScreen after this block's cell has changed, so the next
		// OnBlockPress on any block sees the new occupancy.
		ControlCenter.Instance.TileGrid = ControlCenter.BoardGrid.RenderNewGrid (ControlCenter.Instance.blocksOnScreen);


		if (blockData.isHorizontal) {
			transform.DOLocalMoveX (ControlCenter.Instance.blockPosition[blockData.y,blockData.x].x, 0.1f).OnComplete(TweenOnComplete);
					}
		else
		{
			transform.DOLocalMoveY(ControlCenter.Instance.blockPosition[blockData.y,blockData.x].y, 0.1f).OnComplete(TweenOnComplete);
			
		}

		// Hint handling runs only when the block ended on a different cell from where the press
		// began. If the block passes DisplayHint.target, the arrow is redrawn to point back. For
		// example, with target 1 and direction Left, landing on x=0 flips the arrow to Right.
		// Landing exactly on the target calls DisplayHint.Display.
		if (ControlCenter.Instance.startingX != blockData.x || ControlCenter.Instance.startingY != blockData.y) {
			if (ControlCenter.Instance.currentScene == ControlCenter.SceneList.HintScene) {
					if( blockData.isHorizontal){
					
				if (ControlCenter.Instance.currentHintDir == BoardData.Direction.Left && blockData.x < DisplayHint.target) {
						ControlCenter.Instance.currentHintDir = BoardData.Direction.Right;
						ControlCenter.DestroyGameObject (ControlCenter.allGameObjects ["Arrow"]);
					
						GameObject arrowPointer=SetUpBoard.DrawGameObject("Sprites/Common/Unblock_Hint_Block_Arrow_Right",gameObject.name,"Arrow",string.Empty,Vector3.zero,"MAINGAME");
						//The Hint arrow when going right
						arrowPointer.transform.DOLocalMoveX(1.5f, 1f,false).SetLoops(-1).SetId ("Arrow");
						// The first fade takes zero time and clears alpha at once. The second
						// fades back to full over 1 second and loops, so the arrow blinks. The
						// "Arrow" and "Blink" ids let these tweens be addressed by id.
						DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 0, 0);
						DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 1, 1).SetLoops(-1).SetId ("Blink");
							}
						if (ControlCenter.Instance.currentHintDir == BoardData.Direction.Right && blockData.x > DisplayHint.target) {
								ControlCenter.Instance.currentHintDir = BoardData.Direction.Left;
								ControlCenter.DestroyGameObject (ControlCenter.allGameObjects ["Arrow"]);
						//Arrow hint when the user goes left
								GameObject arrowPointer=SetUpBoard.DrawGameObject("Sprites/Common/Unblock_Hint_Block_Arrow_Left",gameObject.name,"Arrow",string.Empty,Vector3.zero,"MAINGAME");
					
						// A zero-length move places the arrow at 1.5 first, so the looping slide
						// runs from 1.5 down to 0.2.
						arrowPointer.transform.DOLocalMoveX (1.5f, 0f,false);
								arrowPointer.transform.DOLocalMoveX(0.2f, 1f,false).SetLoops(-1).SetId ("Arrow");
								DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 0, 0);
								DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 1, 1).SetLoops(-1).SetId ("Blink");
						
						}
						if (blockData.x == DisplayHint.target) {
						DisplayHint.Display ();
					}
					
					}

					if(!blockData.isHorizontal){
						if (ControlCenter.Instance.currentHintDir == BoardData.Direction.Up && blockData.y < DisplayHint.target) {
							ControlCenter.Instance.currentHintDir = BoardData.Direction.Down;
							ControlCenter.DestroyGameObject (ControlCenter.allGameObjects ["Arrow"]);

							GameObject arrowPointer=SetUpBoard.DrawGameObject("Sprites/Common/Unblock_Hint_Block_Arrow_Down",gameObject.name,"Arrow",string.Empty,Vector3.zero,"MAINGAME");
					
						//Hint Arrow when the block goes down
							arrowPointer.transform.DOLocalMoveY (-1.5f, 1f,false).SetLoops(-1).SetId ("Arrow");
							DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 0, 0);
							DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 1, 1).SetLoops(-1).SetId ("Blink");
						}
						if (ControlCenter.Instance.currentHintDir == BoardData.Direction.Down && blockData.y > DisplayHint.target) {
							ControlCenter.Instance.currentHintDir = BoardData.Direction.Up;
							ControlCenter.DestroyGameObject (ControlCenter.allGameObjects ["Arrow"]);
						//Hint Arrow when the block goes up
						GameObject arrowPointer=SetUpBoard.DrawGameObject("Sprites/Common/Unblock_Hint_Block_Arrow_Up",gameObject.name,"Arrow",string.Empty,Vector3.zero,"MAINGAME");
					
						// Like the left arrow, this starts at -1.5 and loops back to 0.
						arrowPointer.transform.DOLocalMoveY (-1.5f, 0f,false);
						arrowPointer.transform.DOLocalMoveY(0f, 1f,false).SetLoops(-1).SetId ("Arrow");
						DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 0, 0);
						DOTween.ToAlpha(() => arrowPointer.GetComponent<SpriteRenderer>().color, x => arrowPointer.GetComponent<SpriteRenderer>().color = x, 1, 1).SetLoops(-1).SetId ("Blink");
						}
						if (blockData.y == DisplayHint.target) {
						DisplayHint.Display ();
						}
					}

			// Only a horizontal move can reach this check. Landing on column SIZE - length ends
			// hint mode: on a 6-wide board a length-2 prisoner must reach x=4.
			if(blockData.isPrisoner)
			{
			
				//Going towards the exit for the prisoner
				if(blockData.x == ControlCenter.SIZE - blockData.length)
				{
				ControlCenter.Instance.currentScene = ControlCenter.SceneList.GamePlayScene;
				}
			}
				
			}
		}
	}

	/// <summary>
	/// Sets the drag limits by scanning the block's row or column in TileGrid. Going forward from
	/// the cell just past the block's end, the first non-empty cell i caps maxPoint at the position
	/// of cell i - length. For example, with SIZE 6, a block at x=1 of length 2, and column 5
	/// occupied, the block can reach column 3. Going backward, the scan stops where the cell before
	/// i is occupied and sets minPoint to cell i; reaching 0 uses the board bound instead.
	/// </summary>
	public void OnBlockPress (Vector2 pos) {
		if(blockData.isPrisoner)
		{
			StartCoroutine("Tap_Wave");
		}

		transform.DOScale (new Vector3 (0.98f,0.98f,0.98f), 0.5f);


        SoundController.PlaySound("BlockTouchSound", 0f,0f,0.2f);

		TutorialController.TutorialBlockControlOnPressBlock ();

		if (blockData.isHorizontal) {
			bool overlapRight = false;
			bool overlapLeft = false;
			//To check where to move when the block overlaps
			for (int i = ControlCenter.Instance.TileGrid.blocks[blockData.id].x + blockData.length; i < ControlCenter.SIZE; i++) {
				if (ControlCenter.Instance.TileGrid.grid [blockData.y, i] != BoardData.TileKind.Empty) {
					blockData.maxPoint = ControlCenter.Instance.blockPosition [blockData.y, i - blockData.length].x;
					overlapRight = true;
					break;
				}
			}

			if (!overlapRight) {
				// With nothing in the way, the far limit is cell SIZE - length, taken from row 0.
				blockData.maxPoint = ControlCenter.Instance.blockPosition [0, ControlCenter.SIZE - blockData.length].x;
			}

			for (int i = ControlCenter.Instance.TileGrid.blocks[blockData.id].x; i >= 0; i--) {
				if (i == 0) {
					blockData.minPoint = ControlCenter.Instance.leftBound;
					break;
				}
				// This looks at cell i - 1, so the first check is the cell directly before the
				// block. At x=3 with column 1 occupied, minPoint becomes column 2.
				if (ControlCenter.Instance.TileGrid.grid [blockData.y, i - 1] != BoardData.TileKind.Empty) {
					blockData.minPoint = ControlCenter.Instance.blockPosition [blockData.y, i].x;
					overlapLeft = true;
					break;
				}
			}
		} else {
			bool overlapUp = false;
			bool overlapDown = false;
			//To check where to move when the block overlaps
			for (int i = ControlCenter.Instance.TileGrid.blocks[blockData.id].y + blockData.length; i < ControlCenter.SIZE; i++) {
				if (ControlCenter.Instance.TileGrid.grid [i, blockData.x] != BoardData.TileKind.Empty) {
					blockData.maxPoint = ControlCenter.Instance.blockPosition [i - blockData.length, blockData.x].y;
					overlapDown = true;
					break;
				}
			}
			if (!overlapDown) {
				blockData.maxPoint = ControlCenter.Instance.blockPosition [ControlCenter.SIZE - blockData.length, blockData.x].y;
			}
			for (int i = ControlCenter.Instance.TileGrid.blocks[blockData.id].y; i >= 0; i--) {
				if (i == 0) {
					blockData.minPoint = ControlCenter.Instance.upBound;
					break;
				}
				if (ControlCenter.Instance.TileGrid.grid [i - 1, blockData.x] != BoardData.TileKind.Empty) {
					blockData.minPoint = ControlCenter.Instance.blockPosition [i, blockData.x].y;
					overlapUp = true;
					break;
				}
			}
		}
		//Makes sure the block does not move out 
		offSet = gameObject.transform.position - Camera.main.ScreenToWorldPoint (pos);

		// The starting cell is saved so OnBlockPressEnd and TweenOnComplete can tell a real move
		// from a drop back onto the same cell.
		ControlCenter.Instance.startingX = blockData.x;
		ControlCenter.Instance.startingY = blockData.y;

	}
	//TweenCompletes when the block as snapped to a position on the board
	private void TweenOnComplete()
	{
        // Runs after the snap tween has finished, so blockData already holds the final cell.
        SoundController.PlaySound("IceSnappingSound", 0f,0f);

		// When the tutorial handles this snap, nothing else runs: no move is counted and no win is
		// checked.
		bool tutorialNextAdvance=TutorialController.TutorialBlockControlOnTweenFinish (gameObject);

		if (tutorialNextAdvance) 
		{
			return;
		}
		//Prisoner taken out
		if (blockData.isPrisoner && blockData.x == ControlCenter.SIZE - blockData.length) {
			//Flurry analytics
			ByteFlurryUI.Instance.StartFlurryTimedEvent(ControlCenter.Instance.currentdifficulty);
			ByteFlurryUI.Instance.EndFlurryTimedEvent(ControlCenter.Instance.currentdifficulty);
			// Fades the GamePlay widget to transparent over 0.4 seconds, alongside the switch to
			// the game-over scene.
			DOTween.ToAlpha (() => ControlCenter.allGameObjects ["GamePlay"].GetComponent<UIWidget>().color, i => ControlCenter.allGameObjects ["GamePlay"].GetComponent<UIWidget>().color = i, 0, 0.4f);
			ControlCenter.Instance.currentScene = ControlCenter.SceneList.GameOverScene;

				//Handling Challenge Mode
				if (ControlCenter.Instance.currentMode.Contains ("Challenge")) {
				ByteFlurryUI.Instance.StartFlurryTimedEvent("Challenge Mode");
				ByteFlurryUI.Instance.EndFlurryTimedEvent("Challenge Mode");
					// Challenge mode records the finishing time, then slides the block off to
					// x=20. Scoring and saving happen only after that slide completes.
					ControlCenter.Instance.endingTime = DateTime.Now;
					transform.DOLocalMoveX (20f, 0.5f).OnComplete(delegate() {
						SetUpBoard.RemoveBlocks ();

						//Displays score card
						ScoreCardController.instance.ViewScore(ControlCenter.Instance.Moves, ControlCenter.Instance.currentBoard.totalMoves);

						int moves = ControlCenter.Instance.Moves;
						bool isPerfect = false;
						// Stars start at 1, gain one if moves is at most totalMoves + 10, and gain
						// another, marking the board perfect, if moves equals totalMoves. For
						// totalMoves 12: 12 moves gives 3, 20 gives 2, and 23 gives 1. Fewer than
						// totalMoves gives 2 without perfect.
						int numberOfStars = 1;

						//Handling of stars to show for local notification
						if (moves <= ControlCenter.Instance.currentBoard.totalMoves + 10)
						{
							numberOfStars++;
						}
						if (moves == ControlCenter.Instance.currentBoard.totalMoves)
						{
							numberOfStars++;
							isPerfect = true;
						}

						// Saves under the current difficulty, passing boardToLoad - 1 as the board
						// index together with moves, total score, perfect flag and stars.
						SaveParameters.Instance.UpdateDictionary (ControlCenter.Instance.currentdifficulty,
							new SaveParameters.ValuesToSave(
								ControlCenter.Instance.boardToLoad - 1, 
								moves, 
								ScoreCardController.TOTALSCORE, 
								isPerfect, 
								numberOfStars
							)
						);
						// Submits the total high score from all saved boards, after this board has
						// been added.
						GPlayLoginAndLB.Instance.SubmitScore (SaveParameters.Instance.getTotalHighScore ());

						SaveStats.SaveStatistics ();
					});
				}

				//Handling Relax Mode
				else {
				ByteFlurryUI.Instance.StartFlurryTimedEvent("Relax Mode");
				ByteFlurryUI.Instance.EndFlurryTimedEvent("Relax Mode");
					// Relax mode plays the mist animation and slides the block off over 1 second.
					// It then loads the next board, or returns to the menu once boardToLoad would
					// pass the difficulty's total.
					MistAnim.DoAnimation();
					transform.DOLocalMoveX (20f, 1f).OnComplete(delegate() {
					//Load Next Board level
						if (ControlCenter.Instance.boardToLoad + 1 <= ControlCenter.Instance.totalBoardsInCurrentDifficulty) {
							ControlCenter.Instance.boardToLoad++;
						} else {
							SceneChange.Instance.GamePlayToMenu ();
							return;
						}
						SceneChange.Instance.LoadBoard ();
					});
			}
			// This counter goes up at once, before either slide-off callback has run.
			ControlCenter.Instance.boardsCompletedInCurrentSession++;
		}
		else if(ControlCenter.Instance.startingX != blockData.x || ControlCenter.Instance.startingY != blockData.y)
		{
			// A drop back onto the starting cell is not counted as a move.
			ControlCenter.Instance.Moves += 1;
		}
	}



	// Update is called once per frame
	void Update () {


		// Only the block that ControlCenter marks as currentBlock reacts, and only to the first
		// touch. currentBlock is cleared before OnBlockPressEnd, so later frames ignore this block
		// until it is selected again.
		if(ControlCenter.Instance.currentBlock == gameObject)
		{

			if(Input.touchCount > 0)

			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
					OnBlockDrag(Input.GetTouch(0).position);

				
			}

			if(Input.touchCount > 0)

			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)

				{

					ControlCenter.Instance.currentBlock = null;
					OnBlockPressEnd();
				}
			}
			
		}

		
	}
}
/// <summary>
/// Lazily created singleton that defines the board model and reads boards from the database.
/// </summary>
public class BoardData
{
	[Serializable]
	public enum Direction
	{
		/// <summary>
		/// None is the result for any direction code in the solution data other than 1 to 4.
		/// </summary>
		None,
		Left,
		Right,
		Up,
		Down }
		;

	[Serializable]
	public enum TileKind
	{
		/// <summary>
		/// These values fill TileGrid.grid. The drag-limit scans treat any value other than Empty
		/// as an obstacle.
		/// </summary>
		Empty,
		Blocker,
		Prisoner}
		;

	[Serializable]
	public class Move
	{
		/// <summary>
		/// Read from the first field of a solution entry. Blocks get their ids from their order in
		/// BLOCK_INFO.
		/// </summary>
		public int id;
		public int distance;
		public Direction dir;

		public Move(int _id, int _distance, Direction _dir)
		{
			id = _id;
			distance = _distance;
			dir = _dir;
		}
	}

	[Serializable]
	public class Board
	{
		public List<Move> solution;
		public List<Block> blocks;
		/// <summary>
		/// Par move count, used by the star rating in TweenOnComplete.
		/// </summary>
		public int totalMoves;

		public Board(List<Move> _moves, List<Block> _blocks, int _totalMoves = 0)
		{
			solution = _moves;
			blocks = _blocks;
			totalMoves = _totalMoves;
		}
	}

	private string boardDataPath;
	private string rawFilePath;
	private TextAsset boardData;

	private List<Block> blocks = new List<Block>();
	public Dictionary<int, List<Board> > BoardDictionary = new Dictionary<int, List<Board> >();

	private static BoardData instance;

	/// <summary>
	/// Created on first read. The setter can replace or clear it, and a cleared instance is rebuilt
	/// on the next read.
	/// </summary>
	public static BoardData Instance {
		get {
			if (instance == null) {
				instance = new BoardData ();
			}
			return instance;
		}

		set {
			instance = value;
		}
	}

	/// <summary>
	/// Reads the row with the given ID from the table named difficulty followed by "Boards".
	/// Backticks in difficulty are doubled so the name stays inside its quotes. BLOCK_INFO holds
	/// comma-separated "type:pos" pairs, SOLUTION holds "id:distance:dir" triples, and TOTAL_MOVES
	/// holds the par.
	/// </summary>
	public BoardData.Board getBoardData (int boardID, string difficulty,string dataBaseName)
	{
		SqliteDatabase sqDataBase = new SqliteDatabase (dataBaseName);

		DataTable dataTable = null;
		StringBuilder query = new StringBuilder ();
		query  .Append("SELECT * FROM `")
			.Append((difficulty ?? string.Empty).Replace("`", "``") + "Boards` ")
			.Append("WHERE `ID` = '")
			.Append(boardID)
			.Append("';");

		dataTable = sqDataBase.ExecuteQuery (query.ToString ());


	
		DataRow row = dataTable.Rows[0];
		
		string[] blockInfo = System.Text.RegularExpressions.Regex.Split(Convert.ToString(row ["BLOCK_INFO"]), ",");
		string[] solution  = System.Text.RegularExpressions.Regex.Split(Convert.ToString(row["SOLUTION"]), ",");

		int totalMoves 	  = Convert.ToInt32(row ["TOTAL_MOVES"]);

		// The blocks field is replaced on every call, and the returned Board keeps a reference to
		// this new list.
		blocks = new List<Block>();
		List<Move> moves = new List<Move>();

		int i = 0;
		foreach (string blockString in blockInfo)
		{
			string[] values = System.Text.RegularExpressions.Regex.Split(blockString, ":");
			blocks.Add(GetBlock(Convert.ToInt32(values[0]), Convert.ToInt32(values[1]), i));

			i++;
		}

		foreach (string moveString in solution)
		{
			string[] values = System.Text.RegularExpressions.Regex.Split(moveString, ":");
			Direction dir = Direction.None;

			// Direction codes: 1 Down, 2 Up, 3 Left, 4 Right.
			if (Convert.ToInt32(values[2]) == 1)
			{
				dir = Direction.Down;
			}
			if (Convert.ToInt32(values[2]) == 2)
			{
				dir = Direction.Up;
			}
			if (Convert.ToInt32(values[2]) == 3)
			{
				dir = Direction.Left;
			}
			if (Convert.ToInt32(values[2]) == 4)
			{
				dir = Direction.Right;
			}

			moves.Add(new Move(Convert.ToInt32(values[0]), Convert.ToInt32(values[1]), dir));
		}

		return new Board(moves, blocks, totalMoves);
	}

	//Return total Boards in current difficulty
	public int getTotalBoardsInCurrentDifficulty(string difficulty,string dataBaseName)
	{
		SqliteDatabase sqDataBase = new SqliteDatabase (dataBaseName);
		
		DataTable dataTable = null;
		StringBuilder query = new StringBuilder ();
		query  .Append("SELECT COUNT(*) FROM `")
				.Append((difficulty ?? string.Empty).Replace("`", "``") + "Boards` ")
				.Append(";");
		
		dataTable = sqDataBase.ExecuteQuery (query.ToString ());
		
		
	
	
		DataRow row = dataTable.Rows[0];
		// The count is read back by its column name, COUNT(*).
		return Convert.ToInt32( row ["COUNT(*)"] );
	}

	/// <summary>
	/// Maps a block back to a type code for five of the kinds GetBlock builds (1, 3, 4, 5, 6). Any
	/// other combination gives 0.
	/// </summary>
	private int GetBlockType(Block blk)
	{
		int type = 0;

		//solid Yellow
		if (blk.length == 2 && blk.isHorizontal && blk.kind == TileKind.Prisoner)
		{
			type = 1;
		}
		else if (blk.length == 2 && blk.isHorizontal && blk.kind == TileKind.Blocker)
			{
				type = 3;
			}
		//solid red
		else if (blk.length == 2 && !blk.isHorizontal && blk.kind == TileKind.Blocker)
			{
				type = 4;
			}
		//diagonal green
		else if (blk.length == 3 && blk.isHorizontal && blk.kind == TileKind.Blocker)
			{
				type = 5;
			}
		//diagonal yellow
		else if (blk.length == 3 && !blk.isHorizontal && blk.kind == TileKind.Blocker)
			{
				type = 6;
			}

		return type;
	}

	/// <summary>
	/// The type code sets length, axis and kind. An unknown code leaves these at the Block defaults
	/// but still sets the cell and id.
	/// </summary>
	private Block GetBlock(int type, int pos, int id)
	{
		Block blk = new Block();

		if (type == 1)
		{
			blk.length = 2;
			blk.isHorizontal = true;
			blk.isPrisoner = true;
			blk.kind = TileKind.Prisoner;
		}
		else if (type == 2)
			{
				blk.length = 2;
				blk.isHorizontal = false;
				blk.isPrisoner = true;
				blk.kind = TileKind.Prisoner;
			}
			else if (type == 3)
			{
				blk.length = 2;
				blk.isHorizontal = true;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}
			else if (type == 4)
			{
				blk.length = 2;
				blk.isHorizontal = false;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}
			else if (type == 5)
			{
				blk.length = 3;
				blk.isHorizontal = true;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}
			else if (type == 6)
			{
				blk.length = 3;
				blk.isHorizontal = false;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}
			else if (type == 7)
			{
				blk.length = 4;
				blk.isHorizontal = true;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}
			else if (type == 8)
			{
				blk.length = 4;
				blk.isHorizontal = false;
				blk.isPrisoner = false;
				blk.kind = TileKind.Blocker;
			}

			// pos is row-major. With SIZE 6, pos 13 gives x = 13 % 6 = 1 and y = 13 / 6 = 2.
			blk.x = pos % ControlCenter.SIZE;
			blk.y = pos / ControlCenter.SIZE;
			blk.id = id;

			return blk;
		}
	}
