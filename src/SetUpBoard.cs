using UnityEngine;

/// <summary>
/// Builds board scenery once per game and redraws the block objects and their tile grid.
/// </summary>
public class SetUpBoard {
		
	//Initialize grid, assign game data from board information
	public static void DrawScreen()
	{
		// Scenery is only built before the game starts; blocks are redrawn on every call.
		if (!ControlCenter.Instance.isGameStarted) {
						
			GameObject board =  DrawGameObject(ControlCenter.Instance.assetPath+ControlCenter.Instance.currentMode, string.Empty, "Board", string.Empty, new Vector3(0,0,80), "MAINGAME", false, false,true, "WaterAnim");
			
			DrawGameObject(string.Empty, string.Empty, "Blocks",string.Empty,new Vector3(0,0,-0.4f), "MAINGAME",false, false,true);
			
			board = DrawGameObject(ControlCenter.Instance.assetPath+"unblock_water_layer_Base", "Board", "Base", string.Empty, new Vector3(1.3f, -1.5f, 1), "MAINGAME", false, false,true);
			
			DrawGameObject(ControlCenter.Instance.assetPath+"unblock_water_layer_fg", "Board", "WaterLayer4",string.Empty, new Vector3(0,0,0.1f), "MAINGAME",false, false,true);
			
			board = DrawGameObject(ControlCenter.Instance.assetPath+"unblock_mist_1", "Board", "Mist1", string.Empty, new Vector3(-30, 0, -88), "MAINGAME", false, false,true);
			board.transform.localScale = new Vector3(8.7f, 8.7f, 8.7f);
			
			board = DrawGameObject(ControlCenter.Instance.assetPath+"unblock_mist_1", "Board", "Mist2", string.Empty, new Vector3(-30, 0, -88), "MAINGAME", false, false,true);
			board.transform.localScale = new Vector3(8.7f, 8.7f, 8.7f);
		}
		
		DrawBoard();
	}
	
	//Create Container GameObject for use inside board, assign position, addchild, tag, add components
	public static GameObject DrawGameObject(string assetPath, string parentName, string GameObjName, string tag, Vector3 position, string layerName, bool addCollider = false, bool isTrigger = false, bool setActive = true, params string[] args )
	{
		
		// An empty name gives "Container"; that name is also the lookup key in allGameObjects.
		GameObject newObject = new GameObject (GameObjName!=string.Empty ? GameObjName : "Container");

		
		//If asset is provided attach sprite render
		if (assetPath!=string.Empty) {
						newObject.AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (assetPath);
				}
		
		if (parentName!=string.Empty) {
						// The parent must already exist, since the parent name is looked up
						// through GameObject.Find.
						newObject.transform.parent = GameObject.Find (parentName).transform;
				}
		
		if (addCollider) {
						newObject.AddComponent<BoxCollider> ().isTrigger = isTrigger;
				}
		
		// World position is zeroed first so the given position applies relative to the parent, or
		// to the world when there is none.
		newObject.transform.position = Vector3.zero;
		newObject.transform.localPosition = position;
		
		foreach (string arg in args) {
			newObject.AddComponent(arg);
		}
		
		
		if (tag!=string.Empty) {
						newObject.tag = tag;
		}
		
		if (layerName!=string.Empty) {
						newObject.layer = LayerMask.NameToLayer (layerName);
				}

		
		
		//Add to the controller list for quick access.
		if (!ControlCenter.allGameObjects.ContainsKey(newObject.name)) {
						ControlCenter.allGameObjects.Add (newObject.name, newObject);
				} else {
						ControlCenter.allGameObjects [newObject.name] = newObject;
				}
		newObject.SetActive (setActive);
		return newObject;	
	}
	
	public static void RemoveBlocks()
	{
		GameObject[] allItems = GameObject.FindGameObjectsWithTag ("Block");
		foreach (GameObject item in allItems) {
						ControlCenter.DestroyGameObject(item);
		}
		
		allItems = GameObject.FindGameObjectsWithTag ("Canvas");
		foreach (GameObject item in allItems) {
			ControlCenter.DestroyGameObject(item);
		}
	}
	
	//Draws all the blocks on the screen
	public static void DrawBoard(BoardData.Board b = null)
	{
		//Determine which board to define.
		BoardData.Board board = ControlCenter.Instance.currentBoard;
		// A null board or one without blocks falls back to the current board; a null b reaches the
		// catch through the exception.
		try
		{
			
			if (b.blocks.Count > 0)
			{
				board = b;
			}
		}
		catch (System.Exception)
		{
			board = ControlCenter.Instance.currentBoard;
		}
		
		Debug.Log(board.totalMoves);
		RemoveBlocks ();
		ControlCenter.Instance.blocksOnScreen.Clear ();
		
		//Iterate through all the blocks positions and draw them on the screen
		foreach (Block tile in board.blocks) {
			
			string blockAsset;
			//Renders the sprite according to its position,length and direction
			if(tile.kind == BoardData.TileKind.Prisoner)
			{
				blockAsset = tile.kind.ToString();
			}else
			{
				blockAsset = tile.length + "_" + ((tile.isHorizontal) ? "Horizontal" : "Vertical");
			}
			
			
			//sets the position of the sprite front in the screen
			GameObject placedBlock = DrawGameObject(ControlCenter.Instance.assetPath + blockAsset,
			                                        string.Empty,
			                                        "Block_" + tile.id,
			                                        "Block",
			                                        ControlCenter.Instance.blockPosition [tile.y, tile.x],
			                                        "MAINGAME",true, true, true,"BlockController");
			
			// Each block controller gets its own Block copy, which is also what blocksOnScreen
			// holds.
			placedBlock.GetComponent<BlockController>().blockData = new Block(tile.x, tile.y, tile.id, tile.isHorizontal, tile.kind, tile.length);
			//Attach the blocks on the parent Group
			placedBlock.transform.parent = DrawGameObject(string.Empty,"Blocks","Container" + tile.id,"Canvas",Vector3.zero,"MAINGAME", false, false, true, "IceAnim").transform;
			
			if(blockAsset.Contains( "Prisoner" ))
			{
				//Creates the wave which pops up on clicking the character
				GameObject clickingWave = Object.Instantiate( Resources.Load( "Tap_Wave" ),new Vector3(1.85f, -0.9f, 0.4f), Quaternion.identity ) as GameObject;
				clickingWave.transform.parent = placedBlock.transform;
				clickingWave.transform.localPosition = new Vector3(1.85f, -0.9f, 0.4f);
				placedBlock.GetComponent<BlockController>().tap_wave = clickingWave;
				
				//Creates the path of the character
				clickingWave = Object.Instantiate( Resources.Load( "Trail" ),new Vector3(0.49f, -0.9f, 0.4f), Quaternion.identity  ) as GameObject;
				clickingWave.transform.parent = placedBlock.transform;
				clickingWave.transform.localPosition = new Vector3(0.49f, -0.9f, 0.4f);
			}
			ControlCenter.Instance.blocksOnScreen.Add (placedBlock.GetComponent<BlockController> ().blockData);
			
		}
		
		//Build 2D Array of Tilegrid which holds the all the position of the blocks on the board
		ControlCenter.Instance.TileGrid = ControlCenter.BoardGrid.RenderNewGrid( board.blocks);
		Resources.UnloadUnusedAssets();
	}
}
