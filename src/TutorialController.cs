/*
 * Drives a two-stage tutorial. Level1 shows a single block with looping hand and arrow hint
 * tweens, and TutorialBlockControlOnTweenFinish waits for the prisoner block to reach the right
 * edge. The first time it does, Level2 sets up four blocks and plays queued hint moves; the second
 * time, the TutorialToMainMenu coroutine tears the tutorial down. All shared state lives in
 * ControlCenter: the allGameObjects name lookup, blocksOnScreen, TileGrid, HintMoves, currentScene
 * and IsTutorial. Start must have run before Level2 or TutorialToMainMenu, or the cloud returns to
 * the zero vector, and tweens are tagged "HandAnimation", "ArrowAnimation" and "CloudAnimation" so
 * later calls can find them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TutorialController : MonoBehaviour 
{
		/// <summary>
		/// Captured in Start from CloudPopUpForHint; Level2 and TutorialToMainMenu fly the
		/// CloudPopUp object back here.
		/// </summary>
		public static Vector3 cloudPopUpOriginalPosition;
		/// <summary>
		/// Fixed world position Block_0's transform is put back at after level one, since its exit
		/// tween slides it away to local x 20.
		/// </summary>
		public static Vector3 tutorialPrisonerOriginalPosition;

		// Use this for initialization
		void Start () 
		{
				//stores this objects local position before tutorial hand animates it and after it reaches original position restores it to original position to restart animation
				cloudPopUpOriginalPosition=ControlCenter.allGameObjects["CloudPopUpForHint"].transform.position;
				tutorialPrisonerOriginalPosition=new Vector3(-6.30f,0.92f,-0.45f);
		}


		// invoked when tutorial is started
		public static void Level1()
		{
						// Cleared first so the grid rendered below holds only Block_0 and nothing
						// left from an earlier board.
						ControlCenter.Instance.blocksOnScreen.Clear ();

						//starts hand animation
						Sequence HandAnimationSequence=DOTween.Sequence();
						// Each cycle grows to scale 1 over 1s, slides to world x 9 over 1.5s, then
						// swells to 1.2 over 1s (3.5s), restarting forever; the id lets Level2
						// kill it.
						HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOScale(Vector3.one,1));
						HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOMoveX(9f,1.5f));
						HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1));
						HandAnimationSequence.SetLoops(-1,LoopType.Restart);
						HandAnimationSequence.SetId("HandAnimation");
						HandAnimationSequence.Play();

						//starts Arrow Animation
						Sequence ArrowAnimationSequence=DOTween.Sequence();
						// Arrow cycle: fade in 0.2s, scale 1s, slide to x 5 in 1.5s, swell 1s,
						// fade out 0.2s, so 3.9s per loop. The getter and setter look the renderer
						// up again on every tween update.
						ArrowAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialArrowRight1"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialArrowRight1"].GetComponent<SpriteRenderer>().color=x,1,0.2f));
						ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight1"].transform.DOScale(Vector3.one,1));
					ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight1"].transform.DOMoveX(5f,1.5f));
					ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight1"].transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1));
					ArrowAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialArrowRight1"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialArrowRight1"].GetComponent<SpriteRenderer>().color=x,0,0.2f));
					ArrowAnimationSequence.SetLoops(-1,LoopType.Restart);
					ArrowAnimationSequence.SetId("ArrowAnimation");
					ArrowAnimationSequence.Play();

					// RenderNewGrid builds TileGrid from blocksOnScreen, so the list must be
					// filled before this call.
					ControlCenter.Instance.blocksOnScreen.Add(ControlCenter.allGameObjects["Block_0"].GetComponent<BlockController>().blockData);
						ControlCenter.Instance.TileGrid = ControlCenter.BoardGrid.RenderNewGrid (ControlCenter.Instance.blocksOnScreen);
						// Exactly one of the three instruction texts is visible per stage.
						ControlCenter.allGameObjects["TutorialLevelOneText"].SetActive(true);
						ControlCenter.allGameObjects["TutorialLevelTwoText"].SetActive(false);
						ControlCenter.allGameObjects["TutorialLevelThreeText"].SetActive(false);
		}

		// invoked when Level 1 Is Finished
		public static void Level2()
		{
						ControlCenter.Instance.blocksOnScreen.Clear ();

			// Brings the cloud back to its stored position at scale 1 and full alpha over 1s,
			// unless a CloudAnimation tween is still running.
			DoPopUpAnimation("CloudPopUp",1,0,cloudPopUpOriginalPosition,Vector3.one,1.0f,"CloudAnimation");
			// Block_0's data is reused for the second board, placed at grid cell x 0, y 2 before
			// it is added.
			ControlCenter.allGameObjects["Block_0"].GetComponent<BlockController>().blockData.x = 0;
			ControlCenter.allGameObjects["Block_0"].GetComponent<BlockController>().blockData.y = 2;
                ControlCenter.Instance.blocksOnScreen.Add(ControlCenter.allGameObjects["Block_0"].GetComponent<BlockController>().blockData);
                ControlCenter.Instance.blocksOnScreen.Add(ControlCenter.allGameObjects["Block_1"].GetComponent<BlockController>().blockData);
                ControlCenter.Instance.blocksOnScreen.Add(ControlCenter.allGameObjects["Block_2"].GetComponent<BlockController>().blockData);
                ControlCenter.Instance.blocksOnScreen.Add(ControlCenter.allGameObjects["Block_3"].GetComponent<BlockController>().blockData);

				// resets hand animation
			DOTween.Restart("HandAnimation",true);
			DOTween.Kill("HandAnimation");

			// hides hand animation
			DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color=x,0,0);

 
			ControlCenter.allGameObjects["TutorialLevelOneText"].SetActive(false);
			ControlCenter.allGameObjects["TutorialLevelTwoText"].SetActive(true);
			ControlCenter.allGameObjects["TutorialLevelThreeText"].SetActive(false);

			// Level two's grid is built from the four block data entries added above.
			ControlCenter.Instance.TileGrid = ControlCenter.BoardGrid.RenderNewGrid (ControlCenter.Instance.blocksOnScreen);
			// hint moves for level2
			ControlCenter.Instance.HintMoves.Insert(0,new BoardData.Move(0,4,BoardData.Direction.Right));
			ControlCenter.Instance.HintMoves.Insert(0,new BoardData.Move(1,1,BoardData.Direction.Down));
			ControlCenter.Instance.HintMoves.Insert(0,new BoardData.Move(2,2,BoardData.Direction.Right));
			ControlCenter.Instance.HintMoves.Insert(0,new BoardData.Move(3,4,BoardData.Direction.Up));

			// Plays hint
			ControlCenter.Instance.currentScene = ControlCenter.SceneList.HintScene;
			// currentScene is switched to HintScene before the hint display starts.
			DisplayHint.Display();
		}

		// Starts hand and arrow animation
		public static void HandAndArrowAnimation()
		{
			// Same path as Level1's hand loop but wrapped in 0.2s fades, making a 3.9s cycle; the
			// arrow half animates TutorialArrowRight rather than TutorialArrowRight1.
			Sequence HandAnimationSequence=DOTween.Sequence();
			HandAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color=x,1,0.2f));
			HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOScale(Vector3.one,1));
				HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOMoveX(9f,1.5f));
				HandAnimationSequence.Append(ControlCenter.allGameObjects["TutorialHand"].transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1));
				HandAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color=x,0,0.2f));
				HandAnimationSequence.SetLoops(-1,LoopType.Restart);
				HandAnimationSequence.SetId("HandAnimation");
				HandAnimationSequence.Play();
				

		Sequence ArrowAnimationSequence=DOTween.Sequence();
		
					ArrowAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialArrowRight"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialArrowRight"].GetComponent<SpriteRenderer>().color=x,1,0.2f));
					ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight"].transform.DOScale(Vector3.one,1));
				ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight"].transform.DOMoveX(5f,1.5f));
				ArrowAnimationSequence.Append(ControlCenter.allGameObjects["TutorialArrowRight"].transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1));
				ArrowAnimationSequence.Append(DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialArrowRight"].GetComponent<SpriteRenderer>().color,x=>ControlCenter.allGameObjects["TutorialArrowRight"].GetComponent<SpriteRenderer>().color=x,0,0.2f));
					ArrowAnimationSequence.SetLoops(-1,LoopType.Restart);
					ArrowAnimationSequence.SetId("ArrowAnimation");
					ArrowAnimationSequence.Play();
				
		}

	/// <summary>
	/// Moves, fades and scales the named UISprite object over duration; only the move and scale
	/// wait for delay. The guard tests the id CloudAnimation whatever idName is given, and only the
	/// scale tween gets idName, so with idName CloudAnimation a new call is ignored until the
	/// previous scale finishes.
	/// </summary>
	public static void DoPopUpAnimation(string ObjName,float duration,float delay,Vector3 toPosition,Vector3 toScale,float toAlpha,string idName)
	{
		if(!DOTween.IsTweening("CloudAnimation"))
		{
		ControlCenter.allGameObjects[ObjName].transform.DOMove(toPosition,duration).SetDelay(delay);
		DOTween.ToAlpha(()=>ControlCenter.allGameObjects[ObjName].GetComponent<UISprite>().color,x=>ControlCenter.allGameObjects[ObjName].GetComponent<UISprite>().color=x,toAlpha,duration);
		ControlCenter.allGameObjects[ObjName].transform.DOScale(toScale,duration).SetDelay(delay).SetEase(Ease.Linear).SetId(idName);
		}	
	}

	/// <summary>
	/// Must be run through StartCoroutine. It shows the final text, destroys both level roots,
	/// Block_0 and the hand, then returns the cloud.
	/// </summary>
	public static IEnumerator TutorialToMainMenu()
		{
		ControlCenter.allGameObjects["TutorialLevelOneText"].SetActive(false);
			ControlCenter.allGameObjects["TutorialLevelTwoText"].SetActive(false);
			ControlCenter.allGameObjects["TutorialLevelThreeText"].SetActive(true);
			ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialLevelOne"]);
		ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialLevelTwo"]);
		ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Block_0"]);
			ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialHand"]);
			DoPopUpAnimation("CloudPopUp",1,0,cloudPopUpOriginalPosition,Vector3.one,1.0f,"CloudAnimation");


			// Holds the final screen for 3 seconds before the transition starts.
			yield return new WaitForSeconds(3);
			// Orthographic size is half the visible height, so half the sprite's height makes the
			// whole sprite fill the view vertically; a sprite 10 units tall gives size 5, reached
			// over 0.2s.
			TweenOrthoSize.Begin(ControlCenter.allGameObjects["Camera"],0.2f,Resources.Load<Sprite>(ControlCenter.Instance.assetPath+"Board_Relax_Mode").bounds.size.y/2);
			// Everything in this callback runs only once the background has faded fully in, after
			// 0.7s.
			DOTween.ToAlpha(()=>SceneChange.bgScreen.GetComponent<UITexture>().color,x=>SceneChange.bgScreen.GetComponent<UITexture>().color=x,1.0f,0.7F).OnComplete(delegate{

				SoundController.StopSound("GamePlaySound", 0.5f, 0);
			// Checked first so a missing package entry is simply skipped.
			if(ControlCenter.allGameObjects.ContainsKey("TutorialPackage"))
			{
			ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["TutorialPackage"]);
			}
				

			ControlCenter.Instance.IsTutorial =false;
			// Clears IsTutorial and saves 0 under the "Tutorial" preference so the value persists
			// between sessions.
			PlayerPrefs.SetFloat("Tutorial",0);
				
			SceneChange.gamePlay.SetActive(true);
			
			});
			
		// Fades the tutorial container out over the same 0.7s as the background fades in.
		DOTween.ToAlpha(()=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color,x=>ControlCenter.allGameObjects["TutorialContainer"].GetComponent<UIWidget>().color=x,0.0f,0.7F);
		// Recorded before currentScene is overwritten, so prevScene holds the tutorial's scene.
		SceneChange.prevScene = ControlCenter.Instance.currentScene ;
		ControlCenter.Instance.currentScene = ControlCenter.SceneList.MainMenuScene;
		}

	// Functions executes when any tween on block is completed
	// Start Level 2  When board is cleared in Level 1
	// Go back to main menu when Level 2 is completed
	public static bool TutorialBlockControlOnTweenFinish(GameObject obj)
	{
	if(!ControlCenter.Instance.IsTutorial)
		{
		return false;
		}
		Block blockData=obj.GetComponent<BlockController>().blockData; 
	

		// TutorialLevelTwo inactive means level one is current; the hand's alpha, zeroed on press,
		// is restored so it shows again.
		if(!ControlCenter.allGameObjects["TutorialLevelTwo"].activeSelf)
		{
				Color levelOneHandColor=ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color;
ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color=new Color(levelOneHandColor.r,levelOneHandColor.g,levelOneHandColor.b,255);
		}
		
		if(blockData.isPrisoner && blockData.x == ControlCenter.SIZE-blockData.length)
		{
				ControlCenter.Instance.currentScene = ControlCenter.SceneList.MainMenuScene;
			// The next step is chosen only after the 0.5s slide to local x 20 completes.
			obj.transform.DOLocalMoveX(20f,0.5f).OnComplete(delegate{
				// First clear: swap the level roots, build level two, then reset Block_0's
				// transform, which Level2 does not move.
				if(!ControlCenter.allGameObjects["TutorialLevelTwo"].activeSelf)
				{
						ControlCenter.allGameObjects["TutorialLevelTwo"].SetActive(true);
						ControlCenter.allGameObjects["TutorialLevelOne"].SetActive(false);
					Level2();		

					ControlCenter.allGameObjects["Block_0"].transform.position = tutorialPrisonerOriginalPosition;
				}
				else
				{
					// Second clear; a static method has no MonoBehaviour to run the coroutine, so
					// ControlCenter's instance runs it.
					ControlCenter.Instance.StartCoroutine(TutorialToMainMenu());
				}
			});
		}
		return true;
	}


	//When any block is pressed
	 
	public static void TutorialBlockControlOnPressBlock()
	{
		if(!ControlCenter.Instance.IsTutorial)
		{
		return ;
		}
		

		// Hide Hand 
	Color tutorialHandColor=ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color;
	ControlCenter.allGameObjects["TutorialHand"].GetComponent<SpriteRenderer>().color=new Color(tutorialHandColor.r,tutorialHandColor.g,tutorialHandColor.b,0);
	
	// Only a fully shown cloud (alpha exactly 1) is sent toward TutorialLabel while shrinking to
	// zero scale and fading out over 1s.
	if(ControlCenter.allGameObjects["CloudPopUp"].GetComponent<UISprite>().alpha==1)
	{
	DoPopUpAnimation("CloudPopUp",1,0,ControlCenter.allGameObjects["TutorialLabel"].transform.position,Vector3.zero,0,"CloudAnimation");
	}
	}
}
