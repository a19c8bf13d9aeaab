/*
 * Gives an object an endless idle wobble: after 2 s its local x and y yoyo to one random offset
 * within ±0.09, and it yoyos a random z tilt of up to 2 degrees.
 */
using DG.Tweening;
using UnityEngine;

public class IceAnim : MonoBehaviour {
  
    void Start()
    {
        float moveAmount = Random.Range(-0.09f, 0.09f);
        transform.DOLocalMoveX(moveAmount, 2f).SetDelay(2f).SetLoops(-1, LoopType.Yoyo);
        transform.DOLocalMoveY(moveAmount, 1f).SetDelay(2f).SetLoops(-1, LoopType.Yoyo);
        float angle = Random.Range(-2f, 2f);
        // The integer overload excludes the maximum, so this is 4 or 5 seconds.
        float duration = Random.Range(4, 6);
        transform.DOLocalRotate(new Vector3(0, 0, angle), duration, RotateMode.Fast).SetDelay(duration).SetLoops(-1, LoopType.Yoyo);
    }
}
