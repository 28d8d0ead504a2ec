/*
 * Shows an hourly play-time warning. A coroutine started in Awake waits one hour at a time and
 * counts the hours. It then builds a two-line message in a reused StringBuilder and passes it to
 * the TimeCheckLabel on the object named TimeCheckPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class GameTimeCheck : cSingleton<GameTimeCheck>
{
	private double playTime = 0;
	private int prevHour = 0;
	TimeSpan spanTime;
	System.DateTime nowTime;
	private readonly float TIME_CHECK_INTERVAL = 60; //60초 단위로 체크
	StringBuilder builder = new StringBuilder();

    void Awake()
    {
        StartCoroutine(TimeCheck());
    }
	IEnumerator TimeCheck()                              //  0627 추가
	{
		int TimeHour = 0;

		while (true)
        {
			yield return new WaitForSeconds(3600f);
			TimeHour ++;
			
			GameObject go = GameObject.Find("TimeCheckPanel");
			TimeCheckLabel TLabel = go.GetComponent<TimeCheckLabel>();

			// Setting Length to zero clears the reused builder, so each message holds only the
			// current hour count.
			builder.Length = 0;
			builder.AppendFormat("게임을 플레이한 지 {0}시간 지났습니다.\n", TimeHour);
			builder.AppendFormat("과도한 게임이용은 정상적인 일상생활에 지장을 줄 수 있습니다.");

			TLabel.SetTimeLabel(builder.ToString());
			 
		}

	}
}
