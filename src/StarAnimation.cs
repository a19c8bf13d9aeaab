/*
 * Plays a star's reveal. It fades the sprite in, turns it a half circle and back, and scales it up
 * while a sound chosen by the object's name plays. Then it scales back, plays its particles and
 * can start the time bonus. Each tween lasts ScoreCardController.time.
 */
using DG.Tweening;
using UnityEngine;

public class StarAnimation : MonoBehaviour
{
    /// <summary>
    /// Animates the stars.
    /// if start is true starts the coroutine that adds the time bonus
    /// </summary>
    /// <param name="delay">Delay.</param>
    /// <param name="start">If set to <c>true</c> start.</param>
    public void PlayAnimation(float delay=0, bool start=false)
    {
        // Rotation loops twice with Yoyo, so it takes 2 × time, as long as the scale up and back
        // together.
        float time = ControlCenter.allGameObjects["GameController"].GetComponent<ScoreCardController>().time;
        
        DOTween.ToAlpha(() => gameObject.GetComponent<SpriteRenderer>().color, x =>gameObject.GetComponent<SpriteRenderer>().color = x, 1f, time).SetDelay(delay);
        gameObject.transform.DORotate(new Vector3(0, 0, 180), time, RotateMode.Fast).SetDelay(delay).SetLoops(2, LoopType.Yoyo);
        gameObject.transform.DOScale(new Vector3(1.5f,1.5f,1.5f), time).SetDelay(delay).OnStart(() =>
        {
            // Checks run in order, so a name like "Star12" plays Star1Sound, and a name with none
            // of these digits plays nothing.
            if(gameObject.name.Contains("1"))
            SoundController.PlaySound("Star1Sound");
            else if (gameObject.name.Contains("2"))
            SoundController.PlaySound("Star2Sound");
            else if (gameObject.name.Contains("3"))
            SoundController.PlaySound("Star3Sound");
        }
        ).OnComplete(()=> {

            // This tween has no delay and starts as soon as the first scale ends.
            gameObject.transform.DOScale(Vector3.one, time).OnComplete(()=> {
                gameObject.GetComponent<ParticleSystem>().Play();
                if (start)
                {
                    // The coroutine runs on this star's MonoBehaviour, so it stops if this object
                    // is disabled or destroyed.
                    StartCoroutine(ScoreCardController.instance.TimeBonus());
                }
            });
        });

    }

}
