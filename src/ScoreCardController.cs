/*
 * Shows the end-of-board score card: it grades the result into a star tier, computes time and move
 * bonuses, and reveals them through chained tweens and coroutines. ViewScore sets the tier and
 * score, fades the card in, and plays the star animations once the card has scaled up. In
 * StarAnimation(int), the third star's finish starts TimeBonus, which chains MoveBonus, then
 * ScoreBonus, then BannerAnimation. The static totals, previousScore and the star field are shared
 * across these steps, so ScoreCalculation must run before any counter reads them. Awake must set
 * instance before ViewScore runs. The card's buttons stay at alpha zero until the banner sequence
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ScoreCardController : MonoBehaviour
{
	/// <summary>
	/// Star tiers double as base points added to the total; ViewScore and ScoreBonus compare star
	/// against these exact values to pick the animation and banner.
	/// </summary>
	public static readonly int oneStar = 1000;
	public static readonly int twoStar = 3000;
	public static readonly int threeStar = 5000;

	public static readonly int bestTimeMultiplier = 2;
	/// <summary>
	/// With perfectMoves 10, fastestTime is 20 seconds, so finishing in 30 seconds gives 20*20 -
	/// 10*20 = 200 points.
	/// </summary>
	public static readonly int timePointsMultiplier = 20; //multiplies with the time difference between fastest time and player time
	public static readonly int movePointsMultiplier = 50; //multiplies with the move difference between player move and best move
	
	/// <summary>
	/// Written by ScoreCalculation and read later by the counting coroutines and BannerAnimation,
	/// so a new ViewScore call overwrites values that a running sequence may still be showing.
	/// </summary>
	public static int TOTALSCORE;
	public static int TIMEPOINTS;
	public static int MOVEPOINTS;
	public static ScoreCardController instance;
	/// <summary>
	/// Zero means no stored high score, which hides the static stamp and label in ViewScore.
	/// </summary>
	public static int previousScore;
	
	/// <summary>
	/// Seconds between successive star animations in ViewScore; StarAnimation(int) uses half of it
	/// as each tween's length.
	/// </summary>
	public float time = 0.2f;
	/// <summary>
	/// Holds the tier chosen by ViewScore until ScoreBonus picks a banner.
	/// </summary>
	int star;
	void Awake()
	{
		// ViewScore and the coroutines reach their methods through this static reference, so only
		// the last awakened instance is used.
		instance = this;
	}

	/// <summary>
	/// Tier rules: perfectMoves 12 with 12 moves gives three stars, 20 moves gives two (20 &lt;=
	/// 22), and 23 moves gives one. The exact-match test runs second so it overrides the two-star
	/// result.
	/// </summary>
	public void ViewScore(int currentMoves, int perfectMoves)
	{
		ControlCenter.allGameObjects ["ScoreCard"].SetActive (true);

		star = oneStar;
		//Best for two stars
		if (currentMoves <= perfectMoves+10)
		{
			star = twoStar;
		}

		//Best for three star
		if (currentMoves == perfectMoves)
		{
			star = threeStar;
		}

		// Labels are cleared before the counters start at 0, so no old score shows while the card
		// fades in.
		ControlCenter.allGameObjects ["TimeBonusLabel"].GetComponent<UILabel> ().text = string.Empty;
		ControlCenter.allGameObjects ["MoveBonusLabel"].GetComponent<UILabel> ().text = string.Empty;
		ControlCenter.allGameObjects ["ScoreBonusLabel"].GetComponent<UILabel> ().text = string.Empty;
		ControlCenter.allGameObjects [CancelGame.HIGHSCORELABEL].GetComponent<UILabel> ().text = string.Empty;

		// Must run before the counting coroutines, which read TIMEPOINTS, MOVEPOINTS and
		// TOTALSCORE.
		instance.ScoreCalculation (currentMoves, perfectMoves, star);

		DOTween.ToAlpha(()=> ControlCenter.allGameObjects["ScoreCardHABG"].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["ScoreCardHABG"].GetComponent<SpriteRenderer>().color = x, 1, 0.4f);
		DOTween.ToAlpha(()=> ControlCenter.allGameObjects["ScoreCardCanvas"].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["ScoreCardCanvas"].GetComponent<SpriteRenderer>().color = x, 1, 0.4f);

		previousScore = SaveParameters.Instance.getBoardHighScore(ControlCenter.Instance.currentdifficulty,ControlCenter.Instance.boardToLoad-1);

		if(previousScore != 0)
		{
			DOTween.ToAlpha(()=> ControlCenter.allGameObjects["HSStampStatic"].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["HSStampStatic"].GetComponent<SpriteRenderer>().color = x, 1, 0.4f);
			ControlCenter.allGameObjects[CancelGame.HIGHSCORELABEL].GetComponent<UILabel> ().text = previousScore.ToString();
		}

		// Star animations start only after the elastic pop finishes; each later star is delayed by
		// another time step, and only the last star of the tier gets true as the second argument.
		ControlCenter.allGameObjects["ScoreCardCanvas"].transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutElastic).OnComplete(()=>
		{   
			DOTween.ToAlpha(()=> ControlCenter.allGameObjects["ScoreCardNGUI"].GetComponent<UIWidget>().color, x=> ControlCenter.allGameObjects["ScoreCardNGUI"].GetComponent<UIWidget>().color = x, 1, 0.4f);
			// Buttons stay hidden until BannerAnimation sets alpha back to 1.
			ControlCenter.allGameObjects["ScoreCardButtons"].GetComponent<UIWidget>().alpha = 0;

			if(star == oneStar)
			{
				ControlCenter.allGameObjects["SparkleStar1"].GetComponent<StarAnimation>().PlayAnimation(0,true);
			}
			else if(star == twoStar)
			{
				ControlCenter.allGameObjects["SparkleStar1"].GetComponent<StarAnimation>().PlayAnimation(0, false);
				ControlCenter.allGameObjects["SparkleStar2"].GetComponent<StarAnimation>().PlayAnimation(time, true);
			} else if(star == threeStar)
			{
				ControlCenter.allGameObjects["SparkleStar1"].GetComponent<StarAnimation>().PlayAnimation(0, false);
				ControlCenter.allGameObjects["SparkleStar2"].GetComponent<StarAnimation>().PlayAnimation(time, false);
				ControlCenter.allGameObjects["SparkleStar3"].GetComponent<StarAnimation>().PlayAnimation(time * 2, true);
			}

		});
	}
	
	//For drawing the stars sprite with the sparkle animation
	public void StarAnimation(int noOfStars)
	{
		// With time 0.2, each tween lasts 0.1 seconds and every star starts after the same 0.4
		// second delay, so the stars animate together rather than in sequence.
		float timeInterval = ControlCenter.allGameObjects ["GameController"].GetComponent<ScoreCardController>().time/2;
		float timeDelay = timeInterval * 4;
		
		for(int i= 1; i <= noOfStars; i++)
		{
			// A per-iteration copy, so each callback sees its own star number instead of the loop
			// variable's final value.
			int starNo = i;
			Debug.Log("SparkleStar"+starNo.ToString());

			// Unity's object check stops the loop at the first star whose stored object is null or
			// destroyed.
			if(!ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()])
			{
				break;
			}
			DOTween.ToAlpha(()=> ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].GetComponent<SpriteRenderer>().color = x, 1, timeInterval).SetDelay(timeDelay);
			
			// Two yoyo loops rotate the star to 180 degrees and back.
			ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].transform.DORotate(new Vector3(0,0,180), timeInterval).SetDelay(timeDelay).SetLoops(2, LoopType.Yoyo);
			
			ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].transform.DOScale(new Vector3(1.5f,1.5f,1.5f), timeInterval).SetDelay(timeDelay).OnComplete(()=>
			                                                                                                                                             {   
				ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].transform.DOScale(Vector3.one, timeInterval).OnComplete(()=>
				                                                                                                                               {   
					ControlCenter.allGameObjects["SparkleStar"+starNo.ToString()].GetComponent<ParticleSystem>().Play();
					
					// Only the third star starts the bonus count, so with noOfStars below 3 the
					// TimeBonus chain is not started here.
					if( starNo == 3)
					{
						StartCoroutine(instance.TimeBonus());
					}
				});
			});
		}
	}
	
	//For banner animation which appears on the stars background
	public void BannerAnimation(string name)
	{
		DOTween.ToAlpha(()=> ControlCenter.allGameObjects[name].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects[name].GetComponent<SpriteRenderer>().color = x, 1, 0.4f);
		// The return to full scale ends in the sound and the high-score check; the buttons
		// reappear only at the end of either branch.
		ControlCenter.allGameObjects[name].transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBounce).OnComplete(()=>
		                                                                                                                  
		                                                                                                                  {
			SoundController.PlaySound( "VictorySound" );
			//If score is more than the best score of the player then call this animation
			if(previousScore < TOTALSCORE)
			{
				DOTween.ToAlpha(()=> ControlCenter.allGameObjects["HSStamp"].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["HSStamp"].GetComponent<SpriteRenderer>().color = x, 1, 0.4f);
				
				ControlCenter.allGameObjects["HSStamp"].transform.DOScale(Vector3.one,0.4f).SetEase(Ease.OutBounce).OnStart(()=>
				                                                                                                                      {
					// The flag is set while the stamp scales in and cleared when it finishes.
					SceneChange.IsRunning = true;
				}).OnComplete(()=>
				              {
					SceneChange.IsRunning = false;
				
					ControlCenter.allGameObjects[CancelGame.HIGHSCORELABEL].GetComponent<UILabel> ().text = TOTALSCORE.ToString();
				
					DOTween.ToAlpha(()=> ControlCenter.allGameObjects["HSStampStatic"].GetComponent<SpriteRenderer>().color, x=> ControlCenter.allGameObjects["HSStampStatic"].GetComponent<SpriteRenderer>().color = x, 0, 0.4f);
				
					ControlCenter.allGameObjects["HSStampStatic"].transform.DOScale(new Vector3(3,3,3),0.4f).SetEase(Ease.OutBounce).OnComplete(()=>
					                                                                                                                         {
						ControlCenter.allGameObjects["ScoreCardButtons"].GetComponent<UIWidget>().alpha = 1;
					});
				});
			} else
				ControlCenter.allGameObjects["ScoreCardButtons"].GetComponent<UIWidget>().alpha = 1;
			
		});
	}
	
	/// <summary>
	/// Both bonuses are clamped at zero but have no upper cap, so finishing faster than fastestTime
	/// raises the time bonus above fastestTime*20. Example: perfectMoves 10, 14 moves and 30
	/// seconds give two stars 3000 + time 200 + moves (500 - 200) 300 = 3500.
	/// </summary>
	public void ScoreCalculation(int currentMoves, int perfectMoves, int starPoints)
	{	
		// Whole seconds between the two stamps held by ControlCenter; the cast truncates any
		// fraction.
		int currTime = (int)ControlCenter.Instance.endingTime.Subtract(ControlCenter.Instance.startingTime).TotalSeconds;
		int fastestTime = bestTimeMultiplier*perfectMoves;
		
		TIMEPOINTS = (fastestTime*timePointsMultiplier)-((currTime-fastestTime)*timePointsMultiplier);
		MOVEPOINTS = (perfectMoves*movePointsMultiplier)-(((currentMoves-perfectMoves)*movePointsMultiplier));
		
		TIMEPOINTS = (TIMEPOINTS<=0)?0:TIMEPOINTS;
		
		MOVEPOINTS = (MOVEPOINTS<=0)?0:MOVEPOINTS;
		
		TOTALSCORE = starPoints + TIMEPOINTS + MOVEPOINTS;
	}
	
	//Counts up the time bonus, then goes on to the move bonus
	public IEnumerator TimeBonus()
	{	 
		
		SoundController.PlaySound("ScoreCounterSound");
		int i = 0;
		// Shows one step of 100 per frame until it passes the target. With TIMEPOINTS 250, it
		// shows 0, 100 and 200, then the exact value after the loop.
		while(i <= TIMEPOINTS)
		{
			ControlCenter.allGameObjects["TimeBonusLabel"].GetComponent<UILabel> ().text = i.ToString();
			
			yield return null;
			i += 100;
		}
		
		ControlCenter.allGameObjects["TimeBonusLabel"].GetComponent<UILabel> ().text = TIMEPOINTS.ToString();
		
		SoundController.StopSound("ScoreCounterSound");
		
		StartCoroutine(instance.MoveBonus());
	}
	
	//Counts up the move bonus, then goes on to the total score
	public IEnumerator MoveBonus()
	{	
		
		SoundController.PlaySound("ScoreCounterSound");
		int i = 0;
		
		while(i <= MOVEPOINTS)
		{
			ControlCenter.allGameObjects["MoveBonusLabel"].GetComponent<UILabel> ().text = i.ToString();
			
			yield return null;
			i += 100;
		}
		
		ControlCenter.allGameObjects["MoveBonusLabel"].GetComponent<UILabel> ().text = MOVEPOINTS.ToString();
		
		SoundController.StopSound("ScoreCounterSound");
		StartCoroutine(instance.ScoreBonus());
	}
	
	//Counts up the total score, then shows the banner for the stars earned
	public IEnumerator ScoreBonus()
	{	
		SoundController.PlaySound("ScoreCounterSound");
		int i = 0;
		while(i <= TOTALSCORE)
		{
			ControlCenter.allGameObjects["ScoreBonusLabel"].GetComponent<UILabel> ().text = i.ToString();
			
			yield return null;
			i += 100;
		}
		
		SoundController.StopSound("ScoreCounterSound");
		
		ControlCenter.allGameObjects["ScoreBonusLabel"].GetComponent<UILabel> ().text = TOTALSCORE.ToString();
		
		// The label pops to double size and back, and the total-score sound plays once the pop
		// ends.
		ControlCenter.allGameObjects["ScoreBonusLabel"].transform.DOScale(new Vector3(2,2,2),0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
		                                                                                                                                      {
			SoundController.PlaySound("TotalScoreSound");
		});
		
		//Chooses which star banner to show
		if(star == oneStar)
		{
			BannerAnimation("ClearedBanner");
		}
		
		if(star == twoStar)
		{
			BannerAnimation("ImpressiveBanner");
		}
		
		if(star == threeStar)
		{
			BannerAnimation("PerfectBanner");
		}
	}
}
