/*
 * Plays a mist transition: two mist objects slide to local x 30, over 2 s and 1.5 s, then snap
 * back to -26. The slower one's completion stops the mist sound and fades the GamePlay widget to
 * full alpha over 3 s.
 */
using UnityEngine;
using DG.Tweening;

public class MistAnim : MonoBehaviour
{
    private static GameObject mist1;
    private static GameObject mist2;

    public static Tween DoAnimation()
    {
        mist1 = GameObject.Find("Mist1");
        mist2 = GameObject.Find("Mist2");
        SoundController.PlaySound("MistSound", 0f, 0f, 1f);
        mist1.transform
            .DOLocalMoveX(30, 2)
            .OnComplete(() =>
            {
                SoundController.StopSound("MistSound", 0.5f, 0f);
                mist1.transform.DOLocalMoveX(-26, 0);
                DOTween.ToAlpha(() => ControlCenter.allGameObjects["GamePlay"].GetComponent<UIWidget>().color, i => ControlCenter.allGameObjects["GamePlay"].GetComponent<UIWidget>().color = i, 1, 3f);
            }
            );
        // Only this shorter tween is returned, so it completes before the first mist's fade
        // begins.
        Tween mist2Animation = mist2.transform.DOLocalMoveX(30, 1.5f).OnComplete(() => { mist2.transform.DOLocalMoveX(-26, 0); });

        return mist2Animation;

    }
    void OnDestroy()
    {
        if (mist1) mist1.transform.DOKill();
        if (mist2) mist2.transform.DOKill();
    }
}
