using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result panel at the end of a hand: the winner, then one line per seat in the result with its
/// nickname, hand and gold change. It hides itself after the 3 seconds the table waits on it.
/// </summary>
public class GameResult : MonoBehaviour
{
    public UILabel lbWinner;
    public UILabel[] lbResults;

    private Coroutine coFunction = null;

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void GameResultPrint(EndSutdaGameResponse response)
    {
        lbWinner.text = string.Empty;
        if (response.scoreInfoDict.ContainsKey(response.firstPos))
        {
            lbWinner.text = string.Format("{0} 승리", response.scoreInfoDict[response.firstPos].nickname);
        }

        int i = 0;
        foreach (KeyValuePair<PlayerPosition, ScoreInfo> scoreInfo in response.scoreInfoDict)
        {
            if (i >= lbResults.Length)
            {
                break;
            }
            string sum = (scoreInfo.Value.sum > 0 ? "+" : "") + Utility.GetLongToString(scoreInfo.Value.sum);
            lbResults[i].text = string.Format("{0}  {1}  {2} 골드", scoreInfo.Value.nickname, scoreInfo.Value.jokboStr, sum);
            lbResults[i].gameObject.SetActive(true);
            i++;
        }
        for (; i < lbResults.Length; i++)
        {
            lbResults[i].gameObject.SetActive(false);
        }

        gameObject.SetActive(true);

        if (coFunction != null)
        {
            StopCoroutine(coFunction);
        }
        coFunction = StartCoroutine(CoClose());
    }

    IEnumerator CoClose()
    {
        yield return new WaitForSeconds(3f);

        coFunction = null;
        gameObject.SetActive(false);
    }
}
