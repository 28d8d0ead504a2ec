/*
 * Waits 0.3 seconds after the scene starts, then loads the scene named "Logo". The loop body runs
 * once, since it ends with yield break.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstStart : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(CoFirstStart(0.3f));
    }

    IEnumerator CoFirstStart(float time)
    {
        bool loop = true;

        while (loop)
        {
            // WaitForSeconds uses scaled time, so a Time.timeScale of 0 would hold the load.
            yield return new WaitForSeconds(time);

            loop = false;
            SceneManager.LoadScene("Logo");
            yield break;
        }
    }
}
