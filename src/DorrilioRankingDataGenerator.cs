using UnityEngine;
using System.Text;

/// <summary>
/// Builds a fixed pool of 50 ranking cards once and refills them for each ranking kind.
/// </summary>
public class DorrilioRankingDataGenerator : MonoBehaviour
{
    public GameObject RankingData;
    //생성할 랭킹 데이터 갯수
    private const int rankingDataCount = 50;
    //그리드 포지션을 조정하기 위함
    public UIGrid rankingGrid;
    //내 현재 순위 표시와, 설명 표시
    public UILabel ExplainLabel;

    //동적할당함 생성해준다.
    public DorrilioRankingData[] rankingData = new DorrilioRankingData[rankingDataCount];

    //시작하자마자 랭킹 카드를 복사하여
    private void Awake()
    {
        for(int i =0; i < rankingDataCount; ++i)
        {
            // The cards are created as children of the grid so that Reposition lays them out.
            GameObject rank =  Instantiate(RankingData,rankingGrid.transform);
            rank.SetActive(false);
            rankingData[i] = rank.GetComponent<DorrilioRankingData>();
        }

        this.rankingGrid.enabled = true;
        this.rankingGrid.repositionNow = true;
        this.rankingGrid.Reposition();
    }


    /// <summary>
    /// 데이터를 세팅해줍니다.
    /// </summary>
    /// <param name="kind">랭킹 종류</param>
    /// <param name="rankinfo">랭킹 정보</param>
    /// <param name="myrank">내 랭킹</param>
    public void SetRankingData(RankingKind kind, int myrank,RankInfo[] rankinfo)
    {
        // A list longer than 50 is ignored completely, and the label is not updated either. Cards
        // are never partly filled.
        if (rankinfo.Length > rankingDataCount) return;
        SetMyLabel(kind, myrank);
        for (int i = 0; i < rankinfo.Length; ++i)
        {
            // Rank is taken from the array position, so the server must send the list already
            // sorted. Index 0 becomes rank 1.
            rankingData[i].SetRankingData(rankinfo[i], i + 1, kind);           
        }              
    }

    /// <summary>
    /// 랭킹 데이터 초기화시키기
    /// </summary>
    public void ResetRankingData()
    {
        for(int i = 0; i < rankingData.Length; ++i)
        {
            // Stops at the first null, which guards a call made before Awake has filled the pool.
            if (rankingData[i] == null) break;
            rankingData[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 내 현재 랭킹 표시하고, 랭킹 설명 보여줍니다.
    /// </summary>
    /// <param name="kind">랭킹 종류</param>
    /// <param name="myrank">내 순위</param>
    void SetMyLabel(RankingKind kind , int myrank)
    {
        StringBuilder sb = new StringBuilder(string.Empty);
        switch (kind)
        {
            case RankingKind.HOOLA_CNT:
                // The text uses NGUI color markup: [RRGGBB] starts a color and [-] ends it.
                sb.AppendFormat("[784B39]훌라 랭킹 설명[-]\n");
                break;
            case RankingKind.BEST_OWN_GOLD:
                sb.AppendFormat("[784B39]부자 랭킹은 보유한 금액이 많은 순으로 랭킹을 보여줍니다.[-]\n");
                break;
            case RankingKind.BEST_WIN_GOLD:
                sb.AppendFormat("[784B39]돈벼락 랭킹은 획득한 금액이 높은순으로 랭킹을 보여줍니다.[-]\n");
                break;
        }
        sb.AppendFormat("[F9F9F9]{0}[-]", GlobalManager.instance.user.nickname);
        sb.AppendFormat("[784B39]님의 순위는[-] [FFD149]{0}[-][784B39]위 입니다.[-]", myrank);

        ExplainLabel.text = sb.ToString();
    }
}
