/*
 * Moves the game between its menu, options, mode, difficulty, level, gameplay, hint store and
 * tutorial screens by fading NGUI widget alpha and sliding buttons with DOTween, then points the
 * shared back button at the reverse transition. Start copies the screen objects out of
 * ControlCenter.allGameObjects into static fields, so it must run before any transition method is
 * called. Most transitions check and set the static isRunning flag and clear it in the last
 * tween's OnComplete callback, so taps that arrive mid-animation are dropped. Scene bookkeeping
 * goes through ControlCenter.Instance.currentScene, with prevScene holding the screen to return
 * to. LoadBoard chooses and loads the board and handles ad and rating prompts, and Hint starts the
 * solver on a background thread.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Threading;

using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

public class SceneChange : MonoBehaviour
{
	#region GameObjects

	/// <summary>
	/// Filled once in Start and read by every transition method, so they stay null until Start has
	/// run.
	/// </summary>
	public static GameObject mainMenu, bgScreen;
	public static GameObject difficulty;
	public static GameObject levelSelect;
	public static GameObject modeScreen, backButton, puzzleCountLabel, boardDifficultyLabel, gamePlay, hints, gamePlayButtons;

	/// <summary>
	/// Busy flag for the transition methods below: set true when a transition begins and set false
	/// in that transition's final OnComplete callback.
	/// </summary>
	private static bool isRunning = false;

	public static bool IsRunning 
	{
		get
		{
			SoundController.PlaySound("ButtonTouchSound", 0f,0f,0.1f);
			return isRunning;
		}
		set
		{
			isRunning = value;
		}
	}
	public static GameObject moves;
	public static GameObject optionsScreen,HTPScreen,statsScreen,popUpScreen;
	/// <summary>
	/// Screen recorded before entering the tutorial, difficulty, level or hint store, so
	/// LevelToDifficulty and HintStoreToGamePlay can put currentScene back from it.
	/// </summary>
	public static ControlCenter.SceneList prevScene;
	/// <summary>
	/// Assigned in Start, so it refers to whichever SceneChange component ran Start last.
	/// </summary>
	public static SceneChange Instance;

	#endregion


	#region Lifecycle Events
	void Start()
	{
		// Each lookup uses the dictionary indexer, so a key missing from allGameObjects throws
		// KeyNotFoundException and leaves the remaining fields unassigned.
		mainMenu = ControlCenter.allGameObjects ["MainMenu"];
		bgScreen = ControlCenter.allGameObjects ["BG"];
		difficulty = ControlCenter.allGameObjects ["Difficulty"];
		levelSelect = ControlCenter.allGameObjects ["LevelSelection"];
		modeScreen = ControlCenter.allGameObjects ["ModeScreen"];
		backButton = ControlCenter.allGameObjects ["BackButton"];
		gamePlay = ControlCenter.allGameObjects ["GamePlay"];
		puzzleCountLabel = ControlCenter.allGameObjects ["PuzzleCountLabel"];
		boardDifficultyLabel = ControlCenter.allGameObjects ["BoardDifficultyLabel"];
		gamePlayButtons = ControlCenter.allGameObjects ["GamePlay"];
		hints = ControlCenter.allGameObjects ["HintsScreen"];
		moves = ControlCenter.allGameObjects ["Moves"];
		optionsScreen = ControlCenter.allGameObjects ["OptionsScreen"];
		HTPScreen = ControlCenter.allGameObjects ["HTPScreen"];
		statsScreen = ControlCenter.allGameObjects ["StatsScreen"];
		popUpScreen = ControlCenter.allGameObjects ["PopUpSceen"];

		Instance = this;

		// Initializes DOTween
		DOTween.Init(true, 
		             true, 
		             LogBehaviour.Default);
		// Reserves room for 3000 tweeners and 500 sequences in DOTween's pools, since many fades
		// and slides run at the same moment.
		DOTween.SetTweensCapacity(3000,500);
	}
	#endregion
	#region Main Menu Methods

	/// <summary>
	/// Durations in seconds. Button slides start from tweenDuration and add 0.1 per button to
	/// stagger them: 0.3, 0.4, 0.5 and 0.6 for the four difficulty buttons.
	/// </summary>
	public static float tweenDuration = 0.3f;
	public static float fadeSpeed = 0.3f;
	/// <summary>
	/// Interstitial countdown that LoadBoard decrements on each board load while ads are on.
	/// Starting from 8, the eighth load brings it to 0, which shows the ad and resets it to 8.
	/// </summary>
	public static int skipCounter = 8;

	/// <summary>
	/// Fades the main menu To mode screen.
	/// </summary>
	public void MainMenuToMode(){

		// Same guard in each transition: leave if one is still animating, otherwise claim the flag
		// until the fade completes.
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;

		// Only after the menu has fully faded out does the back button start leading back to the
		// main menu.
		DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete(()=> {
			IsRunning = false;
			EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,ModeToMainMenu);
		});
		// When the tutorial flag is on, the first tap skips the mode screen and goes straight into
		// the tutorial board, fitting the camera to the screen first.
		if (ControlCenter.Instance.IsTutorial) 
		{
			// The aspect is rounded to two decimals and compared for exact equality. 0.75 and 0.67
			// get fixed sizes, and any other aspect falls through to the formula.
			if(Math.Abs(Math.Round(Camera.main.aspect,2) - 0.75) <= 0)
			{
				Camera.main.orthographicSize = 12.03f;
			}
			else if(Math.Abs(Math.Round(Camera.main.aspect,2) - 0.67) <= 0)
			{
				Camera.main.orthographicSize = 11.8f;
			}
			else
			{
				// Worked example: 1080x1920 gives 14.3 * 1920 / 2160 ≈ 12.71. The float multiply
				// comes first, so the division is not integer division.
				Camera.main.orthographicSize = 14.3f * Screen.height / (Screen.width * 2);
			}
			TweenOrthoSize.Begin(ControlCenter.allGameObjects["Camera"],0.2f,Camera.main.orthographicSize);
			

			SoundController.PlaySound("GamePlaySound",0.5f,0f,1f);
			if(ControlCenter.Instance.IsBGSound)
			{
				SoundController.PlaySound("AmbientSound",0.5f,0f,1f);
			}
			TweenOrthoSize.Begin(ControlCenter.allGameObjects["Camera"],0.2f,Camera.main.orthographicSize);
			// A fresh tutorial package is created each time. OnOffToggle and GamePlayToMenu
			// destroy it again.
			ControlCenter.InstantiateGameObject("TutorialPackage", false);
			ControlCenter.allGameObjects["TutorialPackage"].SetActive(true);
			ControlCenter.allGameObjects["TutorialLevelOne"].SetActive(true);
			ControlCenter.allGameObjects["TutorialLevelTwo"].SetActive(false);
			TutorialController.Level1();
			// prevScene is recorded before currentScene switches to the tutorial.
			prevScene = ControlCenter.Instance.currentScene;
			ControlCenter.Instance.currentScene=ControlCenter.SceneList.TutorialScene;
			gamePlay.SetActive(false);
			// Fades the tutorial container in and the background out at the same rate, so the two
			// cross-fade.
			DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color,x=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color=x,1f,fadeSpeed);
			DOTween.ToAlpha(()=>bgScreen.GetComponent<UITexture>().color,x=>bgScreen.GetComponent<UITexture>().color=x,0f,fadeSpeed);
		}
		else
		{
			// No tutorial: only the scene changes here, and the mode screen shows through as the
			// menu texture fades out.
			prevScene = ControlCenter.Instance.currentScene;
			ControlCenter.Instance.currentScene=ControlCenter.SceneList.ModeScene;
		}
	}
	
	/// <summary>
	/// Fades the mode screen to main menu.
	/// </summary>
	public void ModeToMainMenu(){
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;
		DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=> {
			IsRunning = false;
			// Clears the first onClick entry, so the back button does nothing while the main menu
			// is showing.
			backButton.GetComponent<UIButton>().onClick[0] = null;
		});
		ControlCenter.Instance.currentScene =ControlCenter.SceneList.MainMenuScene;
	}

	/// <summary>
	/// Fades the menu To options screen.
	/// </summary>
	public void MenuToOptions()
	{

		if (IsRunning) {
			return;
		}

		IsRunning = true;
		// The mode screen is deactivated so its buttons can't be pressed under the options screen.
		// OptionsToMenu turns it back on only after its fade ends.
		modeScreen.SetActive (false);
		DOTween.ToAlpha(()=>optionsScreen.GetComponent<UIWidget>().color,x=>optionsScreen.GetComponent<UIWidget>().color=x,1f,fadeSpeed);
		DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
		});
		// Unlike most transitions, the back binding is set at once rather than on completion. The
		// IsRunning guard still blocks it until the fade finishes.
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,OptionsToMenu);
	}
	
	/// <summary>
	/// Fades the options screen to menu.
	/// </summary>
	public void OptionsToMenu()
	{

		if (IsRunning) {
			return;
		}
		
		IsRunning = true;

		DOTween.ToAlpha(()=>optionsScreen.GetComponent<UIWidget>().color,x=>optionsScreen.GetComponent<UIWidget>().color=x,0f,fadeSpeed);
		DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
			// The mode screen comes back only once the menu is fully opaque again.
			modeScreen.SetActive(true);
		});
	}
	/// <summary>
	/// Fades the options to HT
	/// </summary>
	public void OptionsToHTP()
	{
		if (IsRunning)
			return;

		IsRunning = true;
		Tween move;
		// A zero-duration move snaps the toggle to match the tutorial flag: +44 when on, -44 when
		// off. OnOffToggle relies on these two positions.
		move =ControlCenter.Instance.IsTutorial ? ControlCenter.allGameObjects["Toggle"].transform.DOLocalMoveX(44f, 0f, false):ControlCenter.allGameObjects["Toggle"].transform.DOLocalMoveX(-44f, 0f, false);
		DOTween.ToAlpha(()=>HTPScreen.GetComponent<UITexture>().color,x=>HTPScreen.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
		});
		// Raises the back button's NGUI depth so it draws above the opened overlay. The matching
		// close methods set it back to 4.
		backButton.GetComponent<UISprite>().depth = 6;
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,HTPToOptions);

	}

	/// <summary>
	/// Fades the options to credits.
	/// </summary>
	public void OptionsToCredits()
	{
		if (IsRunning)
			return;
		
		IsRunning = true;
		DOTween.ToAlpha(()=>ControlCenter.allGameObjects["CreditContent"].GetComponent<UITexture>().color,x=>ControlCenter.allGameObjects["CreditContent"].GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
		});
		backButton.GetComponent<UISprite>().depth = 6;
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,CreditsToOptions);
	}

	/// <summary>
	/// Fades the credits to options.
	/// </summary>
	
	public void CreditsToOptions()
	{
		if (IsRunning)
			return;
		IsRunning = true;
		DOTween.ToAlpha(()=>ControlCenter.allGameObjects["CreditContent"].GetComponent<UITexture>().color,x=>ControlCenter.allGameObjects["CreditContent"].GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
			backButton.GetComponent<UISprite>().depth = 4;
		});
		// Back from options goes to the main menu again.
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,OptionsToMenu);
		}
	
	/// <summary>
	/// Ons the off toggle.
	/// </summary>
	public void OnOffToggle()
	{
		if (IsRunning)
			return;
		IsRunning = true;

		// One handler serves several toggle buttons and tells them apart by the name of the
		// GameObject that raised the click.
		if (UIButton.current.gameObject.name == "TutorialOnOff") {
			// Mirrors the toggle's x position, for example 44 to -44 over 0.5 s. The tutorial flag
			// flips and IsRunning clears only when the slide ends.
			ControlCenter.allGameObjects["Toggle"].transform.DOLocalMoveX(-1f * ControlCenter.allGameObjects["Toggle"].transform.localPosition.x, 0.5f, false).OnComplete(() =>
			                                                                {
				ControlCenter.Instance.IsTutorial =	!ControlCenter.Instance.IsTutorial;
				IsRunning = false;
				// Both outcomes destroy any existing tutorial package, so MainMenuToMode always
				// starts from a freshly instantiated one.
				if(ControlCenter.Instance.IsTutorial)
				{
					if(ControlCenter.allGameObjects.ContainsKey("TutorialPackage"))
					{
						ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialPackage"]);
					}
				}
				else
				{
					if(ControlCenter.allGameObjects.ContainsKey("TutorialPackage"))
					{
						ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialPackage"]);
					}
				}
			                                                                });
		}
		if (UIButton.current.gameObject.name == "GameSound") {
			// The current sprite name decides the new state, so each tap swaps between the on and
			// off sprites.
			if ( UIButton.current.gameObject.GetComponent<UISprite>().spriteName.Contains("on"))
			{
				UIButton.current.gameObject.GetComponent<UIButton>().normalSprite = "Gamesound_off";
			}
			else
			{
				UIButton.current.gameObject.GetComponent<UIButton>().normalSprite = "Gamesound_on";
			}

	                 // The sound flag is read back from the sprite just assigned, which keeps the
	                 // flag and the icon in step.
	                 if(UIButton.current.gameObject.GetComponent<UIButton>().normalSprite.Contains("off"))
			{
					ControlCenter.Instance.IsGameSound = false;
				}
				else
				{
					ControlCenter.Instance.IsGameSound = true;
				}
			// The sound toggles take no animation, so the busy flag is released straight away.
			IsRunning = false;
			Debug.Log(ControlCenter.Instance.IsGameSound);

		    }
		if (UIButton.current.gameObject.name == "BGMusic") {
			if ( UIButton.current.gameObject.GetComponent<UISprite>().spriteName.Contains("on"))
			{
				UIButton.current.gameObject.GetComponent<UIButton>().normalSprite = "music_off";
			}
			else
			{
				UIButton.current.gameObject.GetComponent<UIButton>().normalSprite = "music_on";
			}
			if(UIButton.current.gameObject.GetComponent<UIButton>().normalSprite.Contains("off"))
			{
				// Music starts or stops at once, besides setting the flag that LoadBoard,
				// MainMenuToMode and GamePlayToMenu check before playing the ambient track.
				ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Stop();
				ControlCenter.Instance.IsBGSound = false;
			}
			else
			{
				ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Play();
				ControlCenter.Instance.IsBGSound = true;
			}
			IsRunning = false;
			Debug.Log(ControlCenter.Instance.IsBGSound);
		}

	}
	
	/// <summary>
	/// Fades the HT to options.
	/// </summary>
	public void HTPToOptions()
	{
		if (IsRunning)
			return;
		IsRunning = true;
		DOTween.ToAlpha(()=>HTPScreen.GetComponent<UITexture>().color,x=>HTPScreen.GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
			backButton.GetComponent<UISprite>().depth = 4;
		});
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,OptionsToMenu);
	}

	/// <summary>
	/// Fades the options to stats.
	/// </summary>
	
	public void OptionsToStats()
	{
		if (IsRunning)
			return;
		IsRunning = true;
		// Stats are refreshed before the screen fades in, so the values are current when they
		// become visible.
		SaveStats.UpdateValues();
		DOTween.ToAlpha(()=>statsScreen.GetComponent<UITexture>().color,x=>statsScreen.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;});
		backButton.GetComponent<UISprite>().depth = 6;
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,StatsToOptions);
	}
	
	/// <summary>
	/// Fades the stats to options.
	/// </summary>
	
	public void StatsToOptions()
	{
		if (IsRunning)
			return;
		IsRunning = true;

		DOTween.ToAlpha(()=>statsScreen.GetComponent<UITexture>().color,x=>statsScreen.GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
			backButton.GetComponent<UISprite>().depth = 4;
		});
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,OptionsToMenu);
	}
	/// <summary>
	/// Tos the popup
	/// </summary>
	public void ToPopUp()
	{
		if (IsRunning)
			return;
		
		IsRunning = true;
		DOTween.ToAlpha(()=>popUpScreen.GetComponent<UIWidget>().color,x=>popUpScreen.GetComponent<UIWidget>().color=x,1f,fadeSpeed).OnComplete(()=>{
			IsRunning = false;
		});
		// The confirmation label is made visible only when the popup was opened from the
		// reset-stats button. FromPopUp hides it again.
		if(UIButton.current.gameObject.name == "ResetStats")
		{
			GameObject.Find("ResetStats?Label").GetComponent<UILabel>().alpha = 1f;
		 }
	}
	public void FromPopUp()
	{
		if (IsRunning)
			return;
	
		IsRunning = true;
		// Statistics are cleared only on the yes button. Any other button just closes the popup.
		if(UIButton.current.gameObject.name == "YesBTN")
		{
			SaveStats.ResetStatistics();
		}
		// After closing, the back button returns to the main menu, and the reset label is hidden
		// for the next opening.
		DOTween.ToAlpha(()=>popUpScreen.GetComponent<UIWidget>().color,x=>popUpScreen.GetComponent<UIWidget>().color=x,0f,fadeSpeed).OnComplete(()=>{EventDelegate.Set(backButton.GetComponent<UIButton>().onClick, OptionsToMenu);
			IsRunning = false;
			ControlCenter.allGameObjects["ResetStats?Label"].GetComponent<UILabel>().alpha =0f;
		});
	}
	/// <summary>
	/// Fades the mode screen to difficulty.
	/// </summary>

	public void ModeToDifficulty(){
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;
		
		// The pressed button's name picks the mode string, and the moves counter is shown only in
		// challenge mode.
		if (UIButton.current.gameObject.name == "RelaxMode") {
			ControlCenter.Instance.currentMode="Board_Relax_Mode";
			moves.SetActive(false);
		} 
		
		if(UIButton.current.gameObject.name == "ChallengeMode") {
			ControlCenter.Instance.currentMode="Board_Challenge_Mode";
			moves.SetActive(true);
		}
		// Temporary binding while the slide runs. It is replaced by DifficultyToMode once
		// RelaxMode's slide completes.
		EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,ModeToMainMenu);

		// Mode buttons slide off to the left. RelaxMode runs 0.1 s longer, so its OnComplete fires
		// after ChallengeMode has arrived.
		ControlCenter.allGameObjects["ChallengeMode"].transform.DOLocalMoveX(-1540f, tweenDuration, false);
		ControlCenter.allGameObjects["RelaxMode"].transform.DOLocalMoveX(-1540f, tweenDuration + 0.1f, false).OnComplete(() =>
		                                                                                                                                       {
			EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,DifficultyToMode);
			IsRunning = false;
		});
		// Difficulty buttons slide in to x = 0 with staggered durations, from Easy at 0.3 s to
		// Expert at 0.6 s.
		ControlCenter.allGameObjects["Easy"].transform.DOLocalMoveX(0f, tweenDuration, false);
		ControlCenter.allGameObjects["Normal"].transform.DOLocalMoveX(0, tweenDuration + 0.1f, false);
		ControlCenter.allGameObjects["Hard"].transform.DOLocalMoveX(0, tweenDuration + 0.2f, false);
		ControlCenter.allGameObjects["Expert"].transform.DOLocalMoveX(0, tweenDuration + 0.3f, false);

		// prevScene becomes ModeScene or whatever screen was current before.
		prevScene = ControlCenter.Instance.currentScene;
		ControlCenter.Instance.currentScene =ControlCenter.SceneList.DifficultyScene;

	}
	
	/// <summary>
	/// Fades the difficulty to mode screen.
	/// </summary>
	public void DifficultyToMode(){
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;

		// Reverse of ModeToDifficulty. RelaxMode's 0.4 s slide carries the completion that clears
		// the busy flag.
		ControlCenter.allGameObjects["RelaxMode"].transform.DOLocalMoveX(0, tweenDuration + 0.1f, false).OnComplete(() =>
		                                                                                                                                       {
			EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,ModeToMainMenu);
			IsRunning = false;
		});
		ControlCenter.allGameObjects["ChallengeMode"].transform.DOLocalMoveX(0, tweenDuration, false);
		// Reverse stagger: Expert leaves first at 0.3 s and Easy last at 0.6 s, all to x = 1540
		// off the right edge.
		ControlCenter.allGameObjects["Easy"].transform.DOLocalMoveX(1540f, tweenDuration + 0.3f, false);
		ControlCenter.allGameObjects["Normal"].transform.DOLocalMoveX(1540f, tweenDuration + 0.2f, false);
		ControlCenter.allGameObjects["Hard"].transform.DOLocalMoveX(1540f, tweenDuration + 0.1f, false);
		ControlCenter.allGameObjects["Expert"].transform.DOLocalMoveX(1540f, tweenDuration, false);
		ControlCenter.Instance.currentScene =ControlCenter.SceneList.ModeScene;
		
	}
	
	/// <summary>
	/// Fades the difficulty to level.
	/// </summary>
	public void DifficultyToLevel(){
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;
		
	
		// The button's GameObject name serves as the difficulty label text and as the difficulty
		// key passed to BoardData and SaveParameters.
		string difficulty = UIButton.current.gameObject.name;
		boardDifficultyLabel.GetComponent<UILabel>().text = difficulty;
		ControlCenter.Instance.currentdifficulty = difficulty;
		ControlCenter.allGameObjects["LevelSelect"].SetActive(true);
		LevelGridDisplay.HighLightLevel();
		// Challenge mode marks perfect-star levels on the grid, and relax mode uses its own icons.
		if(ControlCenter.Instance.currentMode.Contains("Challenge"))
		{
			LevelGridDisplay.UpdatePerfectStar();
		}
		else
		{
			LevelGridDisplay.UpdateIconRelaxMode();
		}
		// Scroll view position is reset so the grid always opens at its top.
		LevelGridDisplay.Panel.GetComponent<UIScrollView>().ResetPosition();
		ControlCenter.allGameObjects["Scroll View"].transform.localPosition = new Vector3(0f,-200f,0f);
		ControlCenter.allGameObjects["Easy"].transform.DOLocalMoveX(-1540f, tweenDuration, false);
		ControlCenter.allGameObjects["Normal"].transform.DOLocalMoveX(-1540f, tweenDuration + 0.1f, false);
		ControlCenter.allGameObjects["Hard"].transform.DOLocalMoveX(-1540f, tweenDuration + 0.2f, false);
		// The level grid fades in only after the last button (Expert, 0.6 s) has left. The busy
		// flag stays set for about 0.9 s in total.
		ControlCenter.allGameObjects["Expert"].transform.DOLocalMoveX(-1540f, tweenDuration + 0.3f, false).OnComplete(() => {
			DOTween.ToAlpha(()=>levelSelect.GetComponent<UIWidget>().color,x=>levelSelect.GetComponent<UIWidget>().color=x,1f,fadeSpeed).OnComplete (() => {
				EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,LevelToDifficulty);
				IsRunning = false;
				// totalBoardsInCurrentDifficulty, which LoadBoard uses as the upper bound for the
				// next board, is read from "puzzledb" only once the fade completes.
				ControlCenter.Instance.totalBoardsInCurrentDifficulty = BoardData.Instance.getTotalBoardsInCurrentDifficulty(ControlCenter.Instance.currentdifficulty, "puzzledb");
				LevelGridDisplay.maxSize *= ControlCenter.Instance.totalBoardsInCurrentDifficulty/24;
				LevelGridDisplay.maxSize -= 200f;
			});
		});
		// prevScene becomes DifficultyScene here, which LevelToDifficulty later puts back.
		prevScene = ControlCenter.Instance.currentScene;
		ControlCenter.Instance.currentScene =ControlCenter.SceneList.LevelScene;
	}
 
	
	/// <summary>
	/// Fades the level to game play.
	/// </summary>
	public void LevelToGamePlay() {
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;
		
		// The board number is parsed from the tapped level button's child label. int.Parse throws
		// if that text is not a number.
		ControlCenter.Instance.boardToLoad = int.Parse(UIButton.current.gameObject.GetComponentInChildren<UILabel>().text);
		// Resets the session count that LoadBoard compares with ShowInterstitialAdWhen.
		ControlCenter.Instance.boardsCompletedInCurrentSession = 0;
		ControlCenter.allGameObjects["HintsLeft"].GetComponent<UILabel>().text = ControlCenter.Instance.HintsLeft.ToString();
		// The board is loaded before the camera is resized and the background fades.
		LoadBoard ();

		if(Math.Abs(Math.Round(Camera.main.aspect,2) - 0.75) <= 0)
		{
			Camera.main.orthographicSize = 12.03f;
		}
		else if(Math.Abs(Math.Round(Camera.main.aspect,2) - 0.67) <= 0)
		{
			Camera.main.orthographicSize = 11.8f;
		}
		else
		{
			Camera.main.orthographicSize = 14.3f * Screen.height / (Screen.width * 2);
		}
		TweenOrthoSize.Begin(ControlCenter.allGameObjects["Camera"],0.2f,Camera.main.orthographicSize);
		// The game counts as started, and snowfall and sounds begin, only once the background has
		// faded out.
		DOTween.ToAlpha(()=>bgScreen.GetComponent<UITexture>().color,x=>bgScreen.GetComponent<UITexture>().color=x,0f,0.3f).SetAutoKill(true).OnComplete(()=> {
			ControlCenter.Instance.isGameStarted = true;
			ControlCenter.allGameObjects["Snowfall"].SetActive(true);
			SoundController.PlaySound("GamePlaySound",0.5f,0f,0.05f);
			if(ControlCenter.Instance.IsBGSound)
			{
				ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Play();
			}
			IsRunning = false;
			
		});
	}

	/// <summary>
	/// Fades the level to difficulty.
	/// </summary>
	public void LevelToDifficulty(){

		if (IsRunning) {
			return;
		}
		
		IsRunning = true;

		// The level grid fades first, and only then do the difficulty buttons slide back to x = 0.
		// The grid is reset and hidden after the last slide.
		DOTween.ToAlpha(()=>levelSelect.GetComponent<UIWidget>().color,x=>levelSelect.GetComponent<UIWidget>().color=x,0f,fadeSpeed).OnComplete (() => {
						EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,DifficultyToMode);
						ControlCenter.allGameObjects["Easy"].transform.DOLocalMoveX(0f, tweenDuration, false);
						ControlCenter.allGameObjects["Normal"].transform.DOLocalMoveX(0, tweenDuration + 0.1f, false);
						ControlCenter.allGameObjects["Hard"].transform.DOLocalMoveX(0, tweenDuration + 0.2f, false);
						ControlCenter.allGameObjects["Expert"].transform.DOLocalMoveX(0, tweenDuration+ 0.3f , false).OnComplete(() => {LevelGridDisplay.ResetGrid();
							ControlCenter.allGameObjects["LevelSelect"].SetActive(false);IsRunning = false;});
				
	}
			);
		// Puts back the scene stored by DifficultyToLevel right away, without waiting for the
		// animation.
		ControlCenter.Instance.currentScene =prevScene;
	}
	#endregion
	
	#region GamePlay Methods
	/// <summary>
	/// Ons the facebook.
	/// </summary>
	public void MenuToFacebook(){
		// Opens the studio's page in the system browser through Application.OpenURL.
		Application.OpenURL("https://www.facebook.com/SampleGameStudio");
	}
	
	/// <summary>
	/// Fades the next puzzle.
	/// </summary>
	public void LoadBoard(){

		// With ads on, every call counts down skipCounter, even a call that returns early below.
		if(!ControlCenter.Instance.IsAdRemove )
		{
			skipCounter--;
			if(skipCounter <= 0)
			{
				GoogleAds.Instance.ShowInterstitial();
				skipCounter = 8;
			}
		}
		// After a challenge game ends, the score card is rebuilt hidden and play moves to the next
		// board, unless a "Reset" button triggered the call, which replays the same board.
		if(ControlCenter.Instance.currentScene == ControlCenter.SceneList.GameOverScene && ControlCenter.Instance.currentMode.Contains("Challenge"))
		{
			ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["ScoreCard"]);
			ControlCenter.InstantiateGameObject("ScoreCard", false);
			ControlCenter.allGameObjects["ScoreCardNGUI"].GetComponent<UIWidget>().alpha = 0f;
			if(UIButton.current && !UIButton.current.gameObject.name.Contains("Reset"))
			{
				// Past the last board of the difficulty there is nothing to load, so the game
				// returns to the menu.
				if((ControlCenter.Instance.boardToLoad + 1) > ControlCenter.Instance.totalBoardsInCurrentDifficulty)
				{
					GamePlayToMenu();
					return;
				}
				ControlCenter.Instance.boardToLoad += 1;
			}
		}
		// The arrow buttons move between boards, with a button's name containing "Left" or "Right"
		// picking the direction.
		if(UIButton.current)
		{
			if(UIButton.current.gameObject.name.Contains("Left"))
			{
				// On board 1, 1 - 1 = 0 fails the check, so the left arrow does nothing.
				if((ControlCenter.Instance.boardToLoad - 1) <= 0)
				{
					return;
				}
				ControlCenter.Instance.boardToLoad--;
			}
			else if(UIButton.current.gameObject.name.Contains("Right"))
			{
				if(ControlCenter.Instance.boardToLoad + 1 > ControlCenter.Instance.totalBoardsInCurrentDifficulty)
				{
					GamePlayToMenu();
					return;
				}
				ControlCenter.Instance.boardToLoad += 1;
			}
		}
		
		// Board numbers shown to the player start at 1, while SaveParameters keys them from 0,
		// hence boardToLoad - 1 here and in the best-score lookup.
		SaveParameters.Instance.AddToSeen(ControlCenter.Instance.currentdifficulty, ControlCenter.Instance.boardToLoad - 1);
	
		// The level grid is turned off only after the gameplay UI has faded in over it.
		DOTween.ToAlpha(()=>gamePlay.GetComponent<UIWidget>().color,x=>gamePlay.GetComponent<UIWidget>().color=x,1f,0.2f).SetAutoKill(true).OnComplete (() => {ControlCenter.allGameObjects["LevelSelect"].SetActive(false);}
		);
		puzzleCountLabel.GetComponent<UILabel>().text = ControlCenter.Instance.boardToLoad.ToString();
		if(ControlCenter.Instance.currentMode.Contains("Challenge"))
		{
			// The best label is cleared first, so a board with no saved entry shows nothing rather
			// than the previous board's value.
			GameObject.Find("Best").GetComponent<UILabel>().text = string.Empty;

			if (SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty].ContainsKey (ControlCenter.Instance.boardToLoad - 1)) {
				UILabel bestTimeLabel = ControlCenter.allGameObjects ["Best"].GetComponent<UILabel> ();
				SaveParameters.ValuesToSave textObject = SaveParameters.Instance.GameInformation [ControlCenter.Instance.currentdifficulty] [ControlCenter.Instance.boardToLoad - 1];
				bestTimeLabel.text = textObject.numberOfmoves.ToString();
			}
		}
		// The board data is fetched and drawn, and then the move count resets for the new board.
		ControlCenter.Instance.currentBoard = BoardData.Instance.getBoardData(ControlCenter.Instance.boardToLoad, ControlCenter.Instance.currentdifficulty, "puzzledb");
		SetUpBoard.DrawScreen();
		ControlCenter.Instance.Moves =0;
		if(ControlCenter.Instance.currentMode.Contains("Challenge"))
		{
			// Only challenge mode times the board.
			ControlCenter.Instance.startingTime = DateTime.Now;
		}
		ControlCenter.Instance.isHint = false;
		ControlCenter.Instance.isGlow = false;
		// Shows a video ad when the session's completed-board count equals ShowInterstitialAdWhen,
		// then sets the threshold to 5 and zeroes the count.
		if(!ControlCenter.Instance.IsAdRemove && ControlCenter.Instance.ShowInterstitialAdWhen == ControlCenter.Instance.boardsCompletedInCurrentSession)
		{
			UnityAdsUI.Instance.ShowNonRewardedVideoAd();
			ControlCenter.Instance.boardsCompletedInCurrentSession = 0;
			ControlCenter.Instance.ShowInterstitialAdWhen = 5;
			// The rating dialog appears only until the "Rated" key exists in PlayerPrefs.
			if(!PlayerPrefs.HasKey("Rated"))
			{
				var dialog = AndroidRateUsPopUp.Create("Like Our Game?",
				                                        "Support Us By Rating Our Game!",
				                                       "market://details?id=com.example.sail");
				
				
				dialog.OnComplete += onRatePopUpClose;
			} 
		}
		
		ControlCenter.Instance.currentScene = ControlCenter.SceneList.GamePlayScene;
	}
	private void onRatePopUpClose(AndroidDialogResult result) {
		// RATED and DECLINED both write the "Rated" key, which stops further prompts. REMIND
		// writes nothing, so the dialog can appear again.
		switch(result) 
		{
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetInt("Rated",1);
			break;
		case AndroidDialogResult.REMIND:
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt("Rated",0);
			break;
		}
	}
	/// <summary>
	/// Fades the game play to hint store.
	/// </summary>
	/// 

	public void GamePlayToHintStore()
	{	
		if (IsRunning) {
			return;
		}
	
		IsRunning = true;
		// Gameplay buttons are disabled while the store overlay is open. HintStoreToGamePlay
		// enables them again.
		foreach(Transform item in gamePlayButtons.transform)
		{
			if(item.GetComponent<UIButton>())
			{
				item.GetComponent<UIButton>().isEnabled = false;
			}
		}
		// The free-hint offer unlocks once more than 30 minutes have passed since the stored time.
		// At exactly 30 minutes neither branch runs, and the offer keeps its previous state.
		if((DateTime.Now.Subtract(SaveParameters.Instance.getTime).TotalMinutes) > 30)
		{
			ControlCenter.allGameObjects["FreeHintsLabel"].GetComponent<UILabel>().text = "Get 3 Free Hints!";
			ControlCenter.allGameObjects["FreeHints"].GetComponent<UIButton>().isEnabled =  true;
			ControlCenter.allGameObjects["TVIcon"].GetComponent<UISprite>().spriteName = "Unblock_tv_icon";
		}
		else if((DateTime.Now.Subtract(SaveParameters.Instance.getTime).TotalMinutes) < 30)
		{
			ControlCenter.allGameObjects["FreeHintsLabel"].GetComponent<UILabel>().text = "Check Back Later For Free Hints!";
			ControlCenter.allGameObjects["FreeHints"].GetComponent<UIButton>().isEnabled =  false;
			ControlCenter.allGameObjects["TVIcon"].GetComponent<UISprite>().spriteName = "Unblock_tv_icon_inactive";
		}
		// Block colliders are disabled so taps can't reach the board beneath the store.
		foreach(GameObject block in GameObject.FindGameObjectsWithTag("Block"))
		{
			if(block.GetComponent<BlockController>())
			{
				block.GetComponent<Collider>().enabled = false;
			}
		}
		DOTween.ToAlpha(()=>hints.GetComponent<UITexture>().color,x=>hints.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete (() => {
			
			IsRunning = false;
			
		});
		// The remove-ads button is hidden once ads have already been removed.
		if(ControlCenter.Instance.IsAdRemove)
		{
			ControlCenter.allGameObjects["RemoveAds"].GetComponent<UISprite>().alpha = 0f;
		}
		
		// prevScene records the screen the store was opened from, normally gameplay, for
		// HintStoreToGamePlay to restore.
		prevScene = ControlCenter.Instance.currentScene;
		ControlCenter.Instance.currentScene =ControlCenter.SceneList.HintStoreScene;
		
	}
	public void UnblockGameStore()
	{
		// Each purchase is chosen by a substring of the button name. If the purchase system is not
		// initialized, the tap runs the login initialization instead of buying.
		if(UIButton.current)
		{
			if (PurchaseController.isInitialized)
			{
				if(UIButton.current.gameObject.name.Contains("500"))
				{
					PurchaseController.Instance.PurchaseItem ("hints_500_managed");
				}
				else if(UIButton.current.gameObject.name.Contains("110"))
				{
					PurchaseController.Instance.PurchaseItem ("hints_110_managed");
				}
				else if(UIButton.current.gameObject.name.Contains("Ads"))
				{
					PurchaseController.Instance.PurchaseItem("remove_ads");
				}
			}
			else 
			{
				GPlayLoginAndLB.Instance.Initialize();
			}
			// The free-hints check is separate from the purchase branch, so it runs whether or not
			// purchasing is initialized.
			if(UIButton.current.gameObject.name.Contains("Free"))
			{
				UnityAdsUI.Instance.ShowRewardedVideoAd();
			}
		}
	}
	/// <summary>
	/// Fades the hint store to game play.
	/// </summary>
	
	public void HintStoreToGamePlay()
	{	
		
		if (IsRunning) {
			return;
		}
		
		IsRunning = true;
		
		// Undoes GamePlayToHintStore: block colliders and gameplay buttons are enabled again
		// before the overlay fades.
		foreach(GameObject block in GameObject.FindGameObjectsWithTag("Block"))
		{
			if(block.GetComponent<BlockController>())
			{
				block.GetComponent<Collider>().enabled = true;
			}
		}
		foreach(Transform item in gamePlayButtons.transform)
		{
			if(item.GetComponent<UIButton>())
			{
				item.GetComponent<UIButton>().isEnabled = true;
			}
		}
		DOTween.ToAlpha(()=>hints.GetComponent<UITexture>().color,x=>hints.GetComponent<UITexture>().color=x,0f,fadeSpeed).OnComplete (() => {
			IsRunning = false;
		});
		// The scene goes back to the one stored when the store opened.
		ControlCenter.Instance.currentScene =prevScene;
		
	}
	
	/// <summary>
	/// Opens the more games page.
	/// </summary>
	public void MenuToMoreGames()
	{
		Application.OpenURL("market://search?q=SampleGameStudio");
	}
	public void RateMe()
	{
		AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.example.sail");
	}
	
	/// <summary>
	/// Fades the game play to menu.
	/// </summary>
	public void GamePlayToMenu()
	{

		if (IsRunning) {
			return;
		}
		IsRunning = true;
		// Gameplay effects and sound stop, and the ambient track plays only if background music is
		// on.
		ControlCenter.allGameObjects["Snowfall"].SetActive(false);
		SoundController.StopSound("GamePlaySound",0.5f,0f);
		if(ControlCenter.Instance.IsBGSound)
		{
			ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Play();
		}
		// Orthographic size is half the visible height, so half the board sprite's height fits the
		// camera to that sprite vertically.
		TweenOrthoSize.Begin(ControlCenter.allGameObjects["Camera"],0.2f,Resources.Load<Sprite>(ControlCenter.Instance.assetPath 
		                                                                                                         + "Board_Relax_Mode").bounds.size.y/2f);
		// Leaving the tutorial: the main menu and background fade back, the tutorial package is
		// destroyed, and the tutorial flag is cleared in memory and in PlayerPrefs.
		if(ControlCenter.Instance.IsTutorial)
		{
			DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{
				
				DOTween.ToAlpha(()=>bgScreen.GetComponent<UITexture>().color,x=>bgScreen.GetComponent<UITexture>().color=x,1f,fadeSpeed);
				ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialPackage"]);
				ControlCenter.Instance.IsTutorial = false;
				PlayerPrefs.SetFloat("Tutorial", 0f);
				gamePlay.SetActive(true);
				DOTween.ClearCachedTweens();
			});
			DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color,
			                x=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color=x,0,fadeSpeed);
			prevScene = ControlCenter.Instance.currentScene;
			ControlCenter.Instance.currentScene =ControlCenter.SceneList.MainMenuScene;
			backButton.GetComponent<UIButton> ().onClick [0] = null;
			// The tutorial branch clears the busy flag at once instead of waiting for its fades.
			IsRunning = false;
		}
		else{
			// Normal gameplay: the score card and gameplay UI fade out while the menu fades in.
			// Everything else is reset inside the menu fade's completion.
			DOTween.ToAlpha(()=>ControlCenter.allGameObjects["ScoreCardNGUI"].GetComponent<UIWidget>().color,x=>ControlCenter.allGameObjects["ScoreCardNGUI"].GetComponent<UIWidget>().color=x,0f,0.4f);
			
			DOTween.ToAlpha(()=>gamePlay.GetComponent<UIWidget>().color,x=>gamePlay.GetComponent<UIWidget>().color=x,0f,0.2f);

			DOTween.ToAlpha(()=>mainMenu.GetComponent<UITexture>().color,x=>mainMenu.GetComponent<UITexture>().color=x,1f,fadeSpeed).OnComplete(()=>{ControlCenter.allGameObjects["LevelSelect"].SetActive(true);
			// After a game over the score card is rebuilt so the next game starts with a fresh
			// one.
			if(ControlCenter.Instance.currentScene == ControlCenter.SceneList.GameOverScene)
			{
				ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["ScoreCard"]);
				ControlCenter.InstantiateGameObject("ScoreCard", false);
			}
			// Unity object truthiness: each check is false for a destroyed object, so both are
			// destroyed only if both still exist.
			if(ControlCenter.allGameObjects["Blocks"] && ControlCenter.allGameObjects["Board"])
			{
				ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Blocks"]);
				ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Board"]);
			}
			
			// Zero-duration tweens snap the background, grid and buttons back to the layout a
			// fresh ModeToDifficulty expects: difficulty buttons at 1540, mode buttons at 0.
			DOTween.ToAlpha(()=>bgScreen.GetComponent<UITexture>().color,x=>bgScreen.GetComponent<UITexture>().color=x,1f,0f);
			LevelGridDisplay.ResetGrid();
			DOTween.ToAlpha(()=>levelSelect.GetComponent<UIWidget>().color,x=>levelSelect.GetComponent<UIWidget>().color=x,0f,0f);
			ControlCenter.allGameObjects["Easy"].transform.DOLocalMoveX(1540f, 0f, false);
			ControlCenter.allGameObjects["Normal"].transform.DOLocalMoveX(1540f, 0f, false);
			ControlCenter.allGameObjects["Hard"].transform.DOLocalMoveX(1540f, 0f, false);
			ControlCenter.allGameObjects["Expert"].transform.DOLocalMoveX(1540f, 0f, false);
			ControlCenter.allGameObjects["ChallengeMode"].transform.DOLocalMoveX(0f, 0f, false);
			ControlCenter.allGameObjects["RelaxMode"].transform.DOLocalMoveX(0f, 0f, false);
			EventDelegate.Set(backButton.GetComponent<UIButton>().onClick,ModeToMainMenu);
			ControlCenter.Instance.isGameStarted = false;
			ControlCenter.Instance.currentScene =ControlCenter.SceneList.MainMenuScene;
			IsRunning = false;
			ControlCenter.allGameObjects["LevelSelect"].SetActive(false);
			// The back button is first bound to ModeToMainMenu and then has its first entry
			// cleared, so it ends with no action on the main menu.
			backButton.GetComponent<UIButton>().onClick[0] = null;

		}
		);
		}
	}

	/// <summary>
	/// Tutorial PopUp.
	/// </summary>
	public void TutorialPopUp()
	{
		// Plays the cloud popup from its stored original position up to full scale.
		TutorialController.DoPopUpAnimation("CloudPopUp", 1.0f, 0.0f, TutorialController.cloudPopUpOriginalPosition, Vector3.one,1.0f,"CloudAnimation");
	}
	/// <summary>
	/// Shows the leader board.
	/// </summary>
	public void ShowLeaderBoard()
	{
		// Logs an analytics event before opening the leaderboard.
		ByteFlurryUI.Instance.StartFlurryEvent("Leaderboard Clicked");
		GPlayLoginAndLB.Instance.ShowLeaderBoard();
	}
	#endregion


	public void Hint()
	{
		// Blocks a second tap from starting another solver thread on the shared SolverAlgorithm2.search.
		if(ControlCenter.Instance.currentScene == ControlCenter.SceneList.HintScene)
		{
			return;
		}
		// With no hints left, the call opens the hint store and shows a message instead of
		// solving.
		if(ControlCenter.Instance.HintsLeft >0)
		{
			ByteFlurryUI.Instance.StartFlurryTimedEvent("Hint");
			ControlCenter.Instance.isHint = true;
			ControlCenter.Instance.currentScene = ControlCenter.SceneList.HintScene;
			
			// A new Search replaces the previous one, built from the blocks currently on screen.
			SolverAlgorithm2.search = new SolverAlgorithm2.Search ();
			SolverAlgorithm2.search.GetInit (ControlCenter.Instance.blocksOnScreen);
			SolverAlgorithm2.currentState = SolverAlgorithm2.State.None;
			SolverAlgorithm2.search.FindKey ();
			// The start position is a deep copy of the initial state. It is queued for the
			// breadth-first search and added to both the Store and keep collections before the
			// thread starts.
			SolverAlgorithm2.POS start = SolverAlgorithm2.search.init.CreateDeepCopy (SolverAlgorithm2.search.init);
			SolverAlgorithm2.search.bfs.Enqueue (start);
			SolverAlgorithm2.search.Store.Add (start);
			SolverAlgorithm2.search.keep.Add (start);
			SolverAlgorithm2.search.icount = 0;
			// The breadth-first search runs on its own thread so the frame loop keeps animating
			// while it works. The thread shares the static SolverAlgorithm2.search.
			ControlCenter.Instance.solverThread = new Thread (() => {
				SolverAlgorithm2.search.BFS ();
			});
			ControlCenter.Instance.solverThread.Start ();
			
			// The solving indicator fades in, and the block colliders are turned off so the board
			// can't change while the search runs.
			DOTween.ToAlpha(()=>ControlCenter.allGameObjects ["Solving"].GetComponent<UITexture> ().color,x=>ControlCenter.allGameObjects ["Solving"].GetComponent<UITexture> ().color=x,1f,0.4f);
			foreach (Transform b in ControlCenter.allGameObjects ["Blocks"].transform) {
				if (b.GetChild (0).GetComponent<BlockController> ()) {
					b.GetChild (0).GetComponent<BoxCollider> ().enabled = false;
				}
			}
			// SetLoops(-1) spins the helm until its tween is stopped or killed.
			ControlCenter.allGameObjects ["Helm"].transform.DOLocalRotate(new Vector3(0f,0f,360f),2f,RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
		}
		else
		{
			// The store opens first, and then the message is shown.
			GamePlayToHintStore();
			AndroidMessage.Create("Oops Looks Like You Dont Have Anymore Hints Left","Buy More Hints!!");
		}
	}






}
