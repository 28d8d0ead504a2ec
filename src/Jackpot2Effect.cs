/*
 * Plays a looping jackpot light effect. OnJackPot2Effect clears any running instance, turns the
 * front object on and alternates two lights once per second. OffJackPot2Effect stops the coroutine
 * and hides all of them.
 */
using UnityEngine;
using System.Collections;

public class Jackpot2Effect : MonoBehaviour {

    public InGameManager inGameManager;

    public GameObject objBack;
    public GameObject objFront;

    public GameObject objLight_1;
    public GameObject objLight_2;

    Coroutine coroutine;

	// Use this for initialization
	public void Init ()
    {
        OffJackPot2Effect();
	}
	
    public void OnJackPot2Effect()
    {
        // Stopping first keeps only one blink coroutine alive, so repeated calls restart the cycle
        // from light 1.
        OffJackPot2Effect();

        coroutine = StartCoroutine(CoJackPot2Effect());
    }

    IEnumerator CoJackPot2Effect()
    {
        objFront.SetActive(true);

        objLight_1.SetActive(true);
        objLight_2.SetActive(false);
        while (true)
        {
            yield return new WaitForSeconds(1f);
            
            // Toggles on light 1's active state, so the two lights are never on together.
            if(objLight_1.activeSelf)
            {
                objLight_1.SetActive(false);
                objLight_2.SetActive(true);
            }
            else
            {
                objLight_1.SetActive(true);
                objLight_2.SetActive(false);
            }
        }
    }

    public void OffJackPot2Effect()
    {
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        objFront.SetActive(false);

        objLight_1.SetActive(false);
        objLight_2.SetActive(false);
    }
}
