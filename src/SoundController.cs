/*
 * Plays, fades and stops sounds and keeps the music and game-sound toggle sprites in step, all
 * through ControlCenter's shared allGameObjects lookup and its IsBGSound and IsGameSound flags.
 * SoundInit matches playback and button sprites to the flags. PlaySound and StopSound do nothing
 * unless IsGameSound is on, and they run DOTween fades on the named AudioSource. Every name passed
 * in must be a key in allGameObjects.
 */
using DG.Tweening;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static void SoundInit()
    {
        // Both spriteName and normalSprite are set, so the shown sprite and the button's resting
        // sprite stay the same.
        if (ControlCenter.Instance.IsBGSound)
        {
            ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Play();
            ControlCenter.allGameObjects["BGMusic"].GetComponent<UISprite>().spriteName = "music_on";
            ControlCenter.allGameObjects["BGMusic"].GetComponent<UIButton>().normalSprite = "music_on";
        }
        else
        {
            ControlCenter.allGameObjects["AmbientSound"].GetComponent<AudioSource>().Stop();
            ControlCenter.allGameObjects["BGMusic"].GetComponent<UISprite>().spriteName = "music_off";
            ControlCenter.allGameObjects["BGMusic"].GetComponent<UIButton>().normalSprite = "music_off";
        }

        // The game-sound flag only swaps the button sprite here and starts no audio.
        if (ControlCenter.Instance.IsGameSound)
        {
            ControlCenter.allGameObjects["GameSound"].GetComponent<UIButton>().normalSprite = "Gamesound_on";
        }
        else
        {
            ControlCenter.allGameObjects["GameSound"].GetComponent<UIButton>().normalSprite = "Gamesound_off";
        }

    }
    public static void PlaySound(string name, float duration = 0, float delay = 0, float endValue = 1)
    {
        if (ControlCenter.Instance.IsGameSound)
        {
            // Only a clip that is already playing is zeroed and stopped, so Play restarts it and
            // fades up from silence. A stopped clip fades from whatever volume it has.
            if (ControlCenter.allGameObjects[name].GetComponent<AudioSource>().isPlaying)
            {
                ControlCenter.allGameObjects[name].GetComponent<AudioSource>().volume = 0f;
                ControlCenter.allGameObjects[name].GetComponent<AudioSource>().Stop();
            }
            ControlCenter.allGameObjects[name].GetComponent<AudioSource>().Play();
            // With the default duration 0, the volume jumps straight to endValue (1) after the
            // delay.
            ControlCenter.allGameObjects[name].GetComponent<AudioSource>().DOFade(endValue, duration).SetDelay(delay);
        }

    }

    public static void StopSound(string name, float duration = 0,float delay = 0)
    {
        if (ControlCenter.Instance.IsGameSound)
        {
            if (ControlCenter.allGameObjects[name].GetComponent<AudioSource>().isPlaying)
            {
                // The clip is stopped only in OnComplete, after delay plus duration, so its volume
                // stays at 0 until a later PlaySound fades it back up.
                ControlCenter.allGameObjects[name].GetComponent<AudioSource>().DOFade(0f, duration).SetDelay(delay)
                    .OnComplete(() =>
                    {
                        ControlCenter.allGameObjects[name].GetComponent<AudioSource>().Stop();
                    });
                   
            }
        }


    }
}
