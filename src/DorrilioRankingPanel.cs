/*
 * Hosts the ranking board. It reports which of three ranking tabs is selected, passes ranking data
 * on to DorrilioRankingDataGenerator, hides the cards on reset and closes the board on exit.
 */
using UnityEngine;

/// <summary>
/// 랭킹을 관리합니다.
/// </summary>
public class DorrilioRankingPanel : MonoBehaviour
{
    //랭킹판
    public GameObject RankingLarge;
    //랭킹 데이터 생성기
    public DorrilioRankingDataGenerator dataGenerator;

    public UIToggledObjects Ranking1;
    public UIToggledObjects Ranking2;
    public UIToggledObjects Ranking3;
    public UIButton ExitButton;


	void Start ()
    {
        EventDelegate.Add(ExitButton.onClick, Click_ExitButton);
	}


    /// <summary>
    /// 현재 클릭된 토글 확인한다.
    /// </summary>
    /// <returns></returns>
    public RankingKind What_Active_RankingToggle()
    {
        // Reads the first activate object of each toggle. When exactly one is active, tab 1 maps
        // to own gold, tab 2 to won gold and tab 3 to the count ranking; none or several active
        // gives NONE.
        if (Ranking1.activate[0].activeSelf && !Ranking2.activate[0].activeSelf && !Ranking3.activate[0].activeSelf)
        {
            return RankingKind.BEST_OWN_GOLD;
        }
        else if (!Ranking1.activate[0].activeSelf && Ranking2.activate[0].activeSelf && !Ranking3.activate[0].activeSelf)
        {
            return RankingKind.BEST_WIN_GOLD;
        }
        else if (!Ranking1.activate[0].activeSelf && !Ranking2.activate[0].activeSelf && Ranking3.activate[0].activeSelf)
        {
            return RankingKind.HOOLA_CNT;
        }

        return RankingKind.NONE;
    }

    /// <summary>
    /// 랭킹 데이터를 세팅해줍니다.
    /// </summary>
    /// <param name="kind">랭킹 종류</param>
    public void SetRankingData(RankingKind kind, int myrank, RankInfo[] rankinfo)
    {
        Debug.Log(kind + "ok");
        // The generator ignores arrays longer than its 50 cards.
        dataGenerator.SetRankingData(kind, myrank, rankinfo);
    }



    /// <summary>
    /// 닫기 버튼 누르면 패널 닫힘
    /// </summary>
    void Click_ExitButton()
    {
        RankingLarge.SetActive(false);
    }

    public void ReSetRankingData()
    {
        dataGenerator.ResetRankingData();
    }
}
