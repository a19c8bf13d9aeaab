/*
 * Loops wobble tweens on the scene object WaterLayer4. X and Y yoyo over 5s to the same random
 * offset in [-2, 2]. A 50s rotation yoyos to a random Z angle of 50 to 99 degrees, and Y scale
 * pulses to 1.09 over 4 or 5 seconds after an equal delay.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class WaterAnim : MonoBehaviour {


	private GameObject layer1;
	private GameObject layer2;
	private GameObject layer3;

	// Use this for initialization
	void Start () {

		float randX;
		int randT;

		layer1 = GameObject.Find("WaterLayer4");

		randX = UnityEngine.Random.Range(-2f, 2f);
		layer1.transform.DOLocalMoveX(randX, 5).SetLoops(-1, LoopType.Yoyo);

		layer1.transform.DOLocalMoveY(randX, 5).SetLoops(-1, LoopType.Yoyo);


		randX = UnityEngine.Random.Range(50, 100);
		randT = UnityEngine.Random.Range(1, 3);
		layer1.transform.DOLocalRotate(new Vector3(0f,0f,randX), 50, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Yoyo);


		randT = UnityEngine.Random.Range(4, 6);
		layer1.transform.DOScaleY(1.09f, randT).SetDelay(randT).SetLoops(-1, LoopType.Yoyo);
	}
}
