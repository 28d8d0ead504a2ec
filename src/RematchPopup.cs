/*
 * Drives the rematch popup. Init wires the two buttons. Go(cost, time, isOk) shows the cost and a
 * countdown bar that closes the popup when it runs out, and Go() shows only the dimmed background
 * and panel, with no timer. Button clicks send the player's choice, seat and room id to
 * InGameManager, and Close stops any running countdown before hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RematchPopup : MonoBehaviour
{
	public TweenScale ts;
	public UIButton btnOk;
	public UIButton btnCancel;
	public UILabel lbCost;
	public UISprite spPrograsbar;
	public GameObject bgBlack;
	/// <summary>
	/// Handle of the running countdown, kept so Close can stop it; it is null when no countdown
	/// runs.
	/// </summary>
	private Coroutine coFunction = null;
	public GameObject rematchObj;
	public GameObject gridObj;
	public InGameManager inGameManager;

	public void Init()
	{
		EventDelegate.Add(btnOk.onClick, OnClickOK);
		EventDelegate.Add(btnCancel.onClick, OnClickCancel);
	}

	public void Go(long costValue, float time, bool isOk)
	{
		lbCost.text = Utility.GetLongToString(costValue);
		lbCost.gameObject.SetActive(true);

		ts.PlayForward();
		ts.ResetToBeginning();

		// When isOk is false, the greyed sprite is shown and both the button and its collider are
		// turned off, so OK cannot be clicked while Cancel stays available.
		if (isOk)
		{
			btnOk.GetComponent<UISprite>().spriteName = "button_ok";
			btnOk.GetComponent<UIButton>().enabled = true;
			btnOk.GetComponent<BoxCollider2D>().enabled = true;
		}
		else
		{
			btnOk.GetComponent<UISprite>().spriteName = "button_ok_1";
			btnOk.GetComponent<UIButton>().enabled = false;
			btnOk.GetComponent<BoxCollider2D>().enabled = false;
		}

		rematchObj.SetActive(true);
		bgBlack.SetActive(true);
		gridObj.SetActive(true);

		gameObject.SetActive(true);

		coFunction = StartCoroutine(CoTimer(time));
	}

	public void Go()
	{
		bgBlack.SetActive(true);
		rematchObj.SetActive(false);
		spPrograsbar.gameObject.SetActive(false);
		gridObj.SetActive(false);
		lbCost.gameObject.SetActive(false);
		gameObject.SetActive(true);

		ts.PlayForward();
		ts.ResetToBeginning();
	}

	IEnumerator CoTimer(float time)
	{
		float timer = time;
		spPrograsbar.gameObject.SetActive(true);

		// The fill runs from 1 down to 0; for example, with time 10 it is about 0.5 after 5
		// seconds. With time 0 or less the loop is skipped, so no division happens and the popup
		// closes at once.
		while (timer > 0)
		{
			timer -= Time.deltaTime;
			spPrograsbar.fillAmount = timer / time;

			yield return null;
		}

		Close();

		yield return null;
	}

	public void Close()
	{
		if (coFunction != null)
		{
			StopCoroutine(coFunction);
			coFunction = null;
		}

		bgBlack.SetActive(false);
		gameObject.SetActive(false);
	}

	void OnClickOK()
	{
		cSingleton<SoundManager>.instance.Buttoneffectpaly();
		inGameManager.RequestJoinRematch(true, cSingleton<GlobalManager>.instance.myPlayerPos, cSingleton<GlobalManager>.instance.user.roomId);
	}

	void OnClickCancel()
	{
		cSingleton<SoundManager>.instance.Buttoneffectpaly();
		inGameManager.RequestJoinRematch(false, cSingleton<GlobalManager>.instance.myPlayerPos, cSingleton<GlobalManager>.instance.user.roomId);
	}
}
