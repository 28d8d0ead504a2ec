/*
 * Shows a message with its background for five seconds, then clears both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeCheckLabel : MonoBehaviour
{
    public UILabel TimeLabel;
    public UISprite BackSprite;

	public void SetTimeLabel(string str)
	{
		TimeLabel.text = str;
		BackSprite.gameObject.SetActive(true);
		
		// Restarting the named coroutine gives each new message a full five seconds.
		StopCoroutine("setoff");
		StartCoroutine("setoff");

	}
	IEnumerator setoff()
	{
		yield return new WaitForSeconds(5f);
		TimeLabel.text = string.Empty;
		BackSprite.gameObject.SetActive(false);

	}
	
}
