/*
 * Runs the startup splash. It waits out the logo tween, swaps the logo for the info panel, plays
 * the panel's fade for InfoDuration seconds, then loads the Login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoManager : MonoBehaviour {

    public GameObject Logo;
    public GameObject Info;

    public float LogoDuration;
    public float InfoDuration;

    public TweenAlpha logoTween;
    public TweenAlpha infoTween;

    void Start()
    {
        StartCoroutine(LogoTween());
    }

    IEnumerator LogoTween()
    {
        // The wait uses logoTween.duration, not LogoDuration.
        yield return new WaitForSeconds(logoTween.duration);

        yield return StartCoroutine(InfoTween());
    }

    IEnumerator InfoTween()
    {
        Logo.SetActive(false);
        Info.SetActive(true);

        infoTween.ResetToBeginning();
        infoTween.enabled = true;
        // Duration is set before PlayForward so the fade and the following wait both use
        // InfoDuration. The wait adds one second of hold before the scene change.
        infoTween.duration = InfoDuration;
        infoTween.PlayForward();

        yield return new WaitForSeconds(infoTween.duration + 1);
        SceneManager.LoadScene("Login");
    }


    IEnumerator Delaylogo()
    {
        yield return new WaitForSeconds(4f);
    }
}
