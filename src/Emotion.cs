/*
 * Shows a short emote above a player. ExpressEmotion plays the emote's sound, points the shared
 * UISpriteAnimation at that emote's frame set and starts it, then launches emotioncount, which
 * waits for the animation to stop and hides the sprite. The one spriteAni is reused for every
 * emote, so a new call retargets and restarts it. Each call starts its own watcher coroutine
 * alongside any that are still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Emotion : MonoBehaviour {

    /// <summary>
    /// Animator whose UISprite is shown at each emote start and hidden by emotioncount. Every case
    /// in ExpressEmotion rewrites its prefix, speed and frame index.
    /// </summary>
    public UISpriteAnimation spriteAni;

    public void ExpressEmotion(eEmotion useremotion, bool isOther = false)
    {
        // The sound is played before the switch, so a value with no case below still plays its
        // sound but shows no animation and starts no watcher.
        cSingleton<SoundManager>.instance.EmotionPlay(useremotion);
        switch (useremotion)
        {
            case eEmotion.HELLO:
                // Re-enable the sprite first, because emotioncount leaves it disabled after the
                // previous emote.
                spriteAni.GetComponent<UISprite>().enabled = true;
                // The prefix selects which atlas sprites form the animation. The cases differ only
                // in this prefix and in the frameIndex value.
                spriteAni.namePrefix = "hello_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 16;
                // The sprite list is rebuilt after the prefix changes so it holds the new emote's
                // frames rather than the last one's. The reset then restarts playback from the
                // first frame.
                spriteAni.RebuildSpriteList();
                spriteAni.ResetToBeginning();
                spriteAni.Play();

                // If an emote is replaced mid-play, the older watcher keeps waiting, because
                // isPlaying stays true while the new animation runs.
                StartCoroutine(emotioncount());
                break;

            case eEmotion.HURRY :
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "hurry_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 13;
                spriteAni.RebuildSpriteList();
                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.HUK:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "gasp_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 13;
                spriteAni.RebuildSpriteList();
                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.THANKS:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "thx_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 11;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;


            case eEmotion.CONGNA:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "cong";
                spriteAni.framesPerSecond = 10; ;
                spriteAni.frameIndex = 15;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.ANGRY:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "angry_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 14;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.SORRY:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "sorry_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 15;
                spriteAni.RebuildSpriteList();
                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.NICE:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "nice_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 14;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.LUCKY:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "lucky_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 15;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;
            case eEmotion.MEET_AGAIN:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "meet_again_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 15;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;
            case eEmotion.OH_MY_GOD:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "oh_my_god_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 12;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            case eEmotion.ITS_OKAY:
                spriteAni.GetComponent<UISprite>().enabled = true;
                spriteAni.namePrefix = "its_okay_";
                spriteAni.framesPerSecond = 10;
                spriteAni.frameIndex = 16;
                spriteAni.RebuildSpriteList();

                spriteAni.ResetToBeginning();
                spriteAni.Play();

                StartCoroutine(emotioncount());

                break;

            // Unknown values get only the sound, and the sprite keeps whatever state it had.
            default:
                break;
        }
    }
    /// <summary>
    /// This assumes the animation does not loop. If it looped, isPlaying would stay true and the
    /// sprite would never be hidden. When it stops, the last frame is held for 0.5 s before hiding,
    /// unless another emote started during the hold; that emote's own watcher hides it.
    /// </summary>
    IEnumerator emotioncount()
    {
        // Polls once per frame until the animation reports it has stopped.
        while (spriteAni.isPlaying == true)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (spriteAni.isPlaying)
            yield break;
        // Pause, then disable the UISprite. The next ExpressEmotion call re-enables it before
        // playing.
        spriteAni.Pause();
        spriteAni.GetComponent<UISprite>().enabled = false;
    }
}
