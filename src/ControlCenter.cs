/*
 * A single scene-wide MonoBehaviour that holds shared game state and runs startup. Awake stores it
 * in the static Instance and fills the static allGameObjects map from object name to object, and
 * most other members reach UI and scene objects through that map by name. Start initializes sound
 * and game services, sizes the camera and lays out the 6x6 tile grid, whose positions and edges
 * are kept in fields. The settings properties read and write PlayerPrefs, and write a default the
 * first time a key is missing. Update passes a first touch on a block to that block and, while in
 * the hint scene, finishes a hint once the solver thread has stopped.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading;
using DG.Tweening;

public class ControlCenter : MonoBehaviour
{
	//================================================UI Navigation===================================================

	public enum SceneList
	{
		SplashScene,
		MainMenuScene,
		ModeScene,
		DifficultyScene,
		PuzzleListScene,
		ChallengeModeScene,
		RelaxModeScene,
		GamePlayScene,
		HintScene,
		LevelScene,
		HintStoreScene,
		GameOverScene,
		TutorialScene
	}

	//============================================================================================================

	//=======================================Board-Related========================================================

	public const int SIZE = 6;
	public string currentMode;
	public Vector3 referencePoint;
	/// <summary>
	/// Indexed [row, column]; each entry is the top-left corner of a tile in world space, filled by
	/// BoardInit, with rows going down and columns going right.
	/// </summary>
	public Vector3[,] blockPosition;
	public float leftBound, rightBound, upBound, downBound;
	public float unitBlock;
	public DateTime startingTime, endingTime;
	public Thread solverThread;

	//============================================================================================================

	//=======================================User-Settings=======================================================

	public static Dictionary <string, GameObject> allGameObjects = new Dictionary<string, GameObject>();
	private bool isTutorial, isAdRemove, isBGSound, isGameSound;
	private int lastScore;
	private bool isBubble;
	public bool isGlow;
	private int hintsLeft;
	public string assetPath = string.Empty;
	public string currentdifficulty = string.Empty;

	/// <summary>
	/// The flag is stored as a float where 0 means false and any other value means true; a missing
	/// key reads as true and is written back, so the first read also creates the key.
	/// </summary>
	public bool IsTutorial {
		get
		{
			if(PlayerPrefs.HasKey("Tutorial")){
				isTutorial = PlayerPrefs.GetFloat("Tutorial")==0? false : true ;
				return isTutorial;
			}
			else{
				isTutorial = true;
				PlayerPrefs.SetFloat("Tutorial",(isTutorial == false)?0:1);
				return isTutorial;
			}
		}
		set
		{
			isTutorial = value;
			PlayerPrefs.SetFloat("Tutorial",(isTutorial == false)?0:1);
		}
	}

	#region IsAdRemove
	public bool IsAdRemove {
		get{
			if(PlayerPrefs.HasKey("AdRemove")){
				isAdRemove = PlayerPrefs.GetFloat("AdRemove")==0? false : true ;
			}
			else{
				isAdRemove = false;
				PlayerPrefs.SetFloat("AdRemove",(isAdRemove == false)?0:1);
			}
			return isAdRemove;
		}
		set{
			isAdRemove = value;
			PlayerPrefs.SetFloat("AdRemove",(isAdRemove == false)?0:1);
		}
	}
	#endregion

	#region IsBGSound
	public bool IsBGSound {
		get{
			if(PlayerPrefs.HasKey("IsBGSound")){
				isBGSound = PlayerPrefs.GetFloat("IsBGSound")==0? false : true ;
			}
			else{
				isBGSound = true;
				PlayerPrefs.SetFloat("IsBGSound",(isBGSound == false)?0:1);
			}
			return isBGSound;
		}
		set{
			isBGSound = value;
			PlayerPrefs.SetFloat("IsBGSound",(isBGSound == false)?0:1);
		}
	}
	#endregion

	#region IsGameSound
	public bool IsGameSound {
		get{
			if(PlayerPrefs.HasKey("IsGameSound")){
				isGameSound = PlayerPrefs.GetFloat("IsGameSound")==0? false : true ;
			}
			else{
				isGameSound = true;
				PlayerPrefs.SetFloat("IsGameSound",(isGameSound == false)?0:1);
			}
			return isGameSound;
		}
		set{
			isGameSound = value;
			PlayerPrefs.SetFloat("IsGameSound",(isGameSound == false)?0:1);
		}
	}
	#endregion

	#region LastScore
	public int LastScore {
		get{
			if(PlayerPrefs.HasKey("LastScore")){
				lastScore = PlayerPrefs.GetInt("LastScore");
			}
			else{
				lastScore = 0;
				PlayerPrefs.SetInt("LastScore",lastScore);
			}
			return lastScore;
		}
		set{
			lastScore = value;
			PlayerPrefs.SetInt("LastScore",lastScore);
		}
	}
	#endregion

	#region IsBubble
	/// <summary>
	/// Unlike the flags above, this one is stored as an int; it becomes true when GlowHint first
	/// closes the hint cloud.
	/// </summary>
	public bool IsBubble {
		get{
			if (PlayerPrefs.HasKey ("HintBubbleShown")) {
				isBubble = PlayerPrefs.GetInt ("HintBubbleShown") == 0 ? false : true;
			} else {
				isBubble = false;
				PlayerPrefs.SetInt ("HintBubbleShown", isBubble == false ? 0 : 1);
			}
			return isBubble;
		}
		set{
			isBubble = value;
			PlayerPrefs.SetInt ("HintBubbleShown", isBubble == false ? 0 : 1);
		}
	}
	#endregion

	#region HintsLeft
	/// <summary>
	/// A missing key starts the count at 10; the setter also writes the count to the "HintsLeft"
	/// label, so that name must be registered in allGameObjects or the indexer throws.
	/// </summary>
	public int HintsLeft {
		get{
			if(PlayerPrefs.HasKey("Hints")){
				hintsLeft = PlayerPrefs.GetInt("Hints");
			}
			else{
				hintsLeft = 10;
				PlayerPrefs.SetInt("Hints",hintsLeft);
			}
			return hintsLeft;
		}
		set{
			hintsLeft = value;
			PlayerPrefs.SetInt("Hints",hintsLeft);
			allGameObjects["HintsLeft"].GetComponent<UILabel> ().text = hintsLeft.ToString();
		}
	}
	#endregion

	#region Moves
	public int Moves {
		get{
			return moves;
		}
		set{
			moves = value;
			// currentMode must be non-null here; moves update the UI only in modes whose name
			// contains "Challenge".
			if (currentMode.Contains("Challenge")) {
				allGameObjects ["Count"].GetComponent<UILabel> ().text = moves.ToString ();
				// While a hint is being shown, any change to the move count stops the hint
				// animation and hides the glow.
				if (Instance.isHint) {
					if (DG.Tweening.DOTween.IsTweening ("HintAnimation")) {
						DG.Tweening.DOTween.Kill ("HintAnimation", false);
						allGameObjects ["HintGlow"].GetComponent<UISprite> ().alpha = 0f;
					}
				} else if (Instance.currentScene != SceneList.HintScene
				           && moves > (Instance.currentBoard.totalMoves + 2)
				           && isGlow == false) {
					if (!IsBubble) {
						allGameObjects ["CloudPopUpForHint"].transform.position = allGameObjects ["Hints"].transform.position;
						TutorialController.DoPopUpAnimation ("CloudPopUpForHint", 0.7f, 0f, TutorialController.cloudPopUpOriginalPosition, Vector3.one, 1f, "CloudAnimation");
					}
					isGlow = true;
					StartCoroutine (GlowHint ());
				}
			}
		}
	}
	#endregion

	public int ShowInterstitialAdWhen {
		get{
			return showInterstitialAdWhen;
		}
		set{
			showInterstitialAdWhen = value;
		}
	}
	//=========================================================================================================
	public static ControlCenter Instance;
	public BoardData.Direction currentHintDir;
	public BoardData.Board currentBoard;
	public List<BoardData.Move> HintMoves;
	int moves;
	public int totalBoardsInCurrentDifficulty;
	public int startingX, startingY;
	public int boardsCompletedInCurrentSession;
	private int showInterstitialAdWhen;
	public GoogleMobileAdBanner AdBanner;
	#region TileGrid
	/// <summary>
	/// A snapshot of the board: tile kinds per cell, the block list, and two keys, hashString for
	/// equality and hashCode for hashing.
	/// </summary>
	public struct BoardGrid
	{
		public BoardData.TileKind[,] grid;
		public int hashCode;
		public string hashString;
		public List<Block> blocks;
		public int prev;

		/// <summary>
		/// Every cell starts Empty; hashString starts null, and appending to null in C# yields just
		/// the appended text, so RenderNewGrid's first += gives only the first block's entry.
		/// </summary>
		public BoardGrid(int s = SIZE)
		{
			grid = new BoardData.TileKind[s, s];
			for (int i = 0; i < s; ++i)
			{
				for (int j = 0; j < s; ++j)
				{
					grid[i, j] = BoardData.TileKind.Empty;
				}
			}
			this.hashString = null;
			this.hashCode = 0;
			blocks = new List<Block>();
			prev = 0;
		}

		public override int GetHashCode()
		{
			return this.hashCode;
		}

		/// <summary>
		/// Equality rests only on hashString, the x, y and id of each block in list order, so the
		/// same blocks listed in a different order compare unequal.
		/// </summary>
		public override bool Equals(object obj1)
		{
			if (!(obj1 is ControlCenter.BoardGrid))
				return false;
			BoardGrid x = (ControlCenter.BoardGrid)obj1;
			BoardGrid y = this;
			if (object.ReferenceEquals(x, y))
				return false;
			if (x.hashString != y.hashString)
				return false;
			return true;
		}

		/// <summary>
		/// Prints each row to the NGUI debug output as the first letter of each tile kind's name,
		/// space-separated; Update calls it on F1.
		/// </summary>
		public void DisplayBoard()
		{
			string k = string.Empty;
			NGUIDebug.Clear();
			for (int i = 0; i < SIZE; i++) {
				for (int j = 0; j < SIZE; j++) {
					k += (grid [i, j].ToString ().Substring (0, 1) + " ");
				}
				NGUIDebug.Log (k);
				k = string.Empty;
			}
		}
		/// <summary>
		/// Finds the move that turns this grid into A by comparing blocks at the same list index,
		/// so both lists must hold the same blocks in the same order. For this.x 1 and A.x 3,
		/// difference is -2, giving Right by 2. If several blocks differ, the last one wins; if
		/// none differ, the outputs stay 0, 0 and None.
		/// </summary>
		public void ComputeMove(ControlCenter.BoardGrid A, out int indx, out int distance, out BoardData.Direction dir)
		{
			indx = 0;
			distance = 0;
			dir = BoardData.Direction.None;
			int difference;
			for (int k = 0; k < blocks.Count; k++)
			{
				if (blocks[k].isHorizontal)
				{
					difference = blocks[k].x - A.blocks[k].x;
					if (difference == 0)
					{
						continue;
					}
					if (difference < 0)
					{
						indx = blocks[k].id;
						distance = -difference;
						dir = BoardData.Direction.Right;
						continue;
					}
					indx = blocks[k].id;
					distance = difference;
					dir = BoardData.Direction.Left;
					continue;
				}
				else
				{
					difference = blocks[k].y - A.blocks[k].y;
					if (difference == 0)
					{
						continue;
					}
					if (difference < 0)
					{
						indx = blocks[k].id;
						distance = -difference;
						dir = BoardData.Direction.Down;
						continue;
					}
					indx = blocks[k].id;
					distance = difference;
					dir = BoardData.Direction.Up;
				}
				continue;
			}
		}
		/// <summary>
		/// Marks each block's cells as Blocker: a horizontal block covers row y from column x to x
		/// + length - 1 and a vertical one covers column x from row y down, so x 1, y 2, length 3
		/// horizontal fills [2,1], [2,2] and [2,3]. Blocks must lie inside the board or indexing
		/// throws; the list is stored by reference.
		/// </summary>
		public static BoardGrid RenderNewGrid(List<Block> blockList)
		{
			BoardGrid A = new BoardGrid (SIZE);
			A.blocks = blockList;
			foreach (Block bl in blockList) {
				if (bl.isHorizontal) {
					for (int i = 0; i < bl.length; i++) {
						A.grid [bl.y, bl.x + i] = BoardData.TileKind.Blocker;
					}
				} else {
					for (int i = 0; i < bl.length; i++) {
						A.grid [bl.y + i, bl.x] = BoardData.TileKind.Blocker;
					}
				}
				// A block at x 1, y 2 with id 0 adds "1,2,0:".
				A.hashString += (bl.x.ToString () + "," + bl.y.ToString () + "," + bl.id.ToString () + ":");
				// Only ids 0 to 9 go into hashCode, giving bit shifts of 0 to 27; higher ids still
				// count in hashString.
				if (bl.id <= 9) {
					A.hashCode |= bl.forHash << ((bl.id * 3) & 31);
				}
			}
			return A;
		}
	}
	public BoardGrid TileGrid;
	#endregion
	public GameObject currentBlock;
	/// <summary>
	/// Only objects active at this moment are registered; objects created later must go through
	/// InstantiateGameObject to be found by name.
	/// </summary>
	void Awake () {
		Application.targetFrameRate = 60;
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
		Instance = this;
		assetPath = "Sprites/10_16/";
		GameObject[] sceneObjects = FindObjectsOfType<GameObject>();
		foreach (GameObject sceneObject in sceneObjects) {
			if (sceneObject.activeInHierarchy) {
				try {
					// Add throws on a duplicate name, which is caught and logged, so the first
					// object with that name stays in the map.
					allGameObjects.Add(sceneObject.name, sceneObject);
				} catch {
					Debug.Log(sceneObject.name);
				}
			}
		}
		// Statistics load after the map is built.
		SaveStats.LoadStatistics ();
	}
	/// <summary>
	/// Called every three seconds by name through InvokeRepeating in Start, so the string there
	/// must match this method name.
	/// </summary>
	void MemoryRefresh(){
		System.GC.Collect ();
	}
	/// <summary>
	/// Depends on Awake having registered "Camera", "ScoreCard" and "Snowfall".
	/// </summary>
	void Start () {
		SoundController.SoundInit ();
		Application.runInBackground = true;

		ShowInterstitialAdWhen = 5; //Interstitial AD Show;

		//Game services init
		GPlayLoginAndLB.Instance.Initialize ();
		PurchaseController.Instance.Initialize ();

		/*------------------------Setting Up The Screen---------------------------*/
		allGameObjects ["Camera"].GetComponent<Camera> ().orthographicSize =
		Resources.Load<Sprite> (assetPath + "Board_Relax_Mode").bounds.size.y / 2;
		LevelGridDisplay.DisplayGrid ();
		BoardInit ();
		Instance.currentScene = SceneList.MainMenuScene;
		allGameObjects ["ScoreCard"].SetActive (false);
		allGameObjects ["Snowfall"].SetActive (false);
		InvokeRepeating ("MemoryRefresh", 0, 3);
	}

	#region _Quit_Save

	void OnApplicationQuit()
	{
		SaveStats.SaveStatistics ();
	}
	void OnApplicationPause()
	{
		SaveStats.SaveStatistics ();
	}

	#endregion

	#region _Board_Init_Show_
	/// <summary>
	/// Tile at row i, column j sits at referencePoint plus unitBlock * j across and minus unitBlock
	/// * i down; with unitBlock 1, tile "23" is 3 right and 2 down. The local referencePoint hides
	/// the field of the same name, so the field is not set here.
	/// </summary>
	private void BoardInit()
	{
		blockPosition = new Vector3[SIZE,SIZE];
		Sprite x = Resources.Load<Sprite>(assetPath + "3_Horizontal");
		Vector3 referencePoint = new Vector3(x.bounds.size.x * -1f, x.bounds.size.y * 2 + 0.96f, 0);
		unitBlock = Resources.Load<Sprite>(assetPath + "3_Horizontal").bounds.size.y;
		SetUpBoard.DrawGameObject(string.Empty, string.Empty, "Tiles", string.Empty, Vector3.zero, "MAINGAME", false, false, true);
		for (int i = 0; i < SIZE; i += 1)
		{
			for (int j = 0; j < SIZE; j += 1)
			{
				blockPosition[i, j] = new Vector3(referencePoint.x + (unitBlock) * j, referencePoint.y - unitBlock * i, 0);
				GameObject go = SetUpBoard.DrawGameObject(string.Empty, "Tiles", i.ToString() + j.ToString(), "Tiles", blockPosition[i, j], "MAINGAME", true, true, true);
				// Each tile collider is one unit square, offset half a unit right and down, so it
				// covers the tile extending right and down from its corner.
				go.GetComponent<BoxCollider>().size = new Vector3(unitBlock, unitBlock, 1);
				go.GetComponent<BoxCollider>().center = new Vector3(unitBlock / 2, -unitBlock / 2, 1);
			}
		}
		// Left and up are the corner of tile [0,0]; right and down go one unit past the last
		// tile's corner, so the four edges enclose the whole grid.
		leftBound = blockPosition[0, 0].x;
		rightBound = blockPosition[0, 5].x + unitBlock;
		upBound = blockPosition[0, 0].y;
		downBound = blockPosition[5, 0].y - unitBlock;

	}
	#endregion

	#region _NGUI_UTILITY_MGMT

	/// <summary>
	/// Removes the map entries for o and all its descendants by name before destroying, so later
	/// lookups don't find destroyed objects; an entry is removed even if it maps to another object
	/// with the same name.
	/// </summary>
	public static void DestroyGameObject(GameObject o)
	{
		List<GameObject> children = GetAllChildren (o);
		List<string> strListToClear = new List<string> ();

		foreach (var go in children) {
			if(allGameObjects.ContainsKey(go.name)){
				strListToClear.Add (go.name);
			}
		}
		foreach (var key in strListToClear) {
			allGameObjects.Remove (key);
		}
		allGameObjects.Remove (o.name);
		Destroy (o);
	}
	/// <summary>
	/// Loads the prefab from Resources, removes "(Clone)" from the root name, and registers the
	/// root and all descendants, replacing older entries; nothing is returned, so callers reach the
	/// object through allGameObjects.
	/// </summary>
	public static void InstantiateGameObject(string path, bool setActive = true)
	{
		GameObject go = Instantiate (Resources.Load (path)) as GameObject;
		List<GameObject> children = GetAllChildren (go);
		go.name = go.name.Replace ("(Clone)", string.Empty);
		foreach (GameObject obj in children) {
			if(!allGameObjects.ContainsKey(obj.name))
				allGameObjects.Add (obj.name, obj.gameObject);
			else
				allGameObjects[obj.name] = obj.gameObject;
		}
		if(!allGameObjects.ContainsKey(go.name))
			allGameObjects.Add (go.name, go.gameObject);
		else
			allGameObjects[go.name] = go.gameObject;
		go.SetActive (setActive);
	}
	/// <summary>
	/// Depth-first: each child is followed by its own descendants; the object itself is not
	/// included.
	/// </summary>
	public static List<GameObject> GetAllChildren(GameObject obj)
	{
		List<GameObject> kids = new List<GameObject>();
		foreach (Transform kid in obj.transform)
		{
			kids.Add(kid.gameObject);
			kids.AddRange(GetAllChildren(kid.gameObject));
		}
		return kids;
	}
	#endregion

	/// <summary>
	/// Fades the HintGlow alpha to 1 in 0.5 seconds and back, looping under "HintGlowAnimation",
	/// then stops it after 5 seconds and hides the glow. On the first run it shrinks the hint cloud
	/// back to the Hints button and sets IsBubble so the cloud does not come back.
	/// </summary>
	public static IEnumerator GlowHint () {
		DOTween.ToAlpha(()  => allGameObjects["HintGlow"].GetComponent<UISprite>().color, x => allGameObjects["HintGlow"].GetComponent<UISprite>().color = x, 1f, 0.5f)
			.SetLoops(-1, LoopType.Yoyo)
			.SetId("HintGlowAnimation");
		yield return new WaitForSeconds(5f);
		if(DOTween.IsTweening("HintGlowAnimation")){
			DOTween.Kill("HintGlowAnimation", false);
			allGameObjects["HintGlow"].GetComponent<UISprite>().alpha = 0f;
		}
		if (!Instance.IsBubble) {
			TutorialController.DoPopUpAnimation ("CloudPopUpForHint", 0.7f, 0f, allGameObjects ["Hints"].transform.position, Vector3.zero, 0f, "CloudAnimation");
			Instance.IsBubble = true;
		}
	}

	public List<Block> blocksOnScreen = new List<Block>();
	public string[] difficultySet = {"Easy", "Normal", "Hard", "Expert"};
	public int boardToLoad, easyMin, easyMax, normalMin, normalMax, hardMin, hardMax, expertMin, expertMax;
	public SceneList currentScene;
	public bool solved, isHint, isGameStarted;
	/// <summary>
	/// Only the first touch, and only as it begins, is ray-cast up to 20 units; a hit tagged
	/// "Block" becomes currentBlock and gets the press.
	/// </summary>
	void Update () {
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) {
				RaycastHit hit;
				if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.GetTouch (0).position), out hit, 20f)) {
					if (hit.collider.gameObject != null) {
						if (hit.collider.CompareTag ("Block")) {
							currentBlock = hit.collider.gameObject;
							BlockController bc = currentBlock.GetComponent<BlockController> ().Instance;
							bc.OnBlockPress (Input.GetTouch (0).position);
						}
					}
				}
			}
		}
		//Handle Touch events on blocks via calling methods from block class

		if (Input.GetKeyDown(KeyCode.F1)) {
			Instance.TileGrid.DisplayBoard ();
		}
		if (currentScene == SceneList.HintScene) {
			// This is polled every frame until the solver thread ends. solverThread must be set
			// before entering this state, and the branch repeats on every frame both conditions
			// still hold.
			if (isHint == true && solverThread.IsAlive==false) {
				// Fades the solving texture out over 0.4 seconds, then resets the Helm rotation
				// and stops its tweens.
				DOTween.ToAlpha (() => allGameObjects ["Solving"].GetComponent<UITexture> ().color, x => allGameObjects ["Solving"].GetComponent<UITexture> ().color = x, 0f, 0.4f).OnComplete (() => {
					allGameObjects ["Helm"].transform.localRotation = Quaternion.identity;
					allGameObjects ["Helm"].transform.DOKill ();
				});
				// Turns the game-play buttons under gamePlayButtons back on.
				foreach (Transform trans in SceneChange.gamePlayButtons.transform) {
					if (trans.GetComponent<UIButton> ()) {
						trans.GetComponent<UIButton> ().isEnabled = true;
					}
				}
				SolverAlgorithm2.PostSolve ();
				solverThread.Abort ();
				DisplayHint.Display ();
				// Goes through the setter, so the new count is saved and shown on the label.
				Instance.HintsLeft--;
				ByteFlurryUI.Instance.EndFlurryTimedEvent ("Hint");
			}
		}
	}
}
