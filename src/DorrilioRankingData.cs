/*
 * Fills one ranking card from a server RankInfo with a rank marker, a picture, the nickname and a
 * value formatted by ranking kind. SetRankingData activates the card and clears every marker
 * first, so a reused card never keeps the marker of an earlier rank. The face picture is
 * downloaded by a coroutine and appears only when the download ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 랭킹보드 데이터 한 칸을 구성합니다.
/// </summary>
public class DorrilioRankingData : MonoBehaviour
{
   //얼굴 사진
    public UITexture FaceTexture;
   //일러스트 이미지
    public UISprite illustSprite;
    //닉네임
    public UILabel NickName;
    //랭킹 표시 값  
    public UILabel RankingValue;
    //1,2,3등 판별 gameobject
    public GameObject[] st;

    /// <summary>
    /// 1,2,3등 판별하기 위함
    /// </summary>
    public void ResetSt()
    {
        for (int i = 0; i < st.Length; ++i)
        {
            st[i].SetActive(false);
        }
    }


    /// <summary>
    /// 랭킹 정보를 받아 세팅합니다.
    /// </summary>
    /// <param name="rankinfo">서버에서 받은 랭크 정보</param>
    public void SetRankingData(RankInfo rankinfo, int Rank, RankingKind kind)
    {
        gameObject.SetActive(true);
        ResetSt();
        // Ranks 1 to 3 each show their own marker. Any other rank, zero included, shows st[3] and
        // st[4] and writes the number into st[4]'s label if it has one; for example, rank 7 gives
        // "7" followed by a suffix.
        if (Rank == 1)
        {
            st[0].SetActive(true);
        }
        else if (Rank == 2)
        {
            st[1].SetActive(true);
        }
        else if (Rank == 3)
        {
            st[2].SetActive(true);
        }
        else
        {
            st[3].SetActive(true);
            st[4].SetActive(true);
            UILabel label = st[4].GetComponent<UILabel>();
            if (label != null)
            {
                label.text = Rank.ToString() + "등";
            }
        }

        // A non-positive illustNum uses the picture URL; a positive one picks a sprite name from
        // illustKeyDic by that number.
        if (rankinfo.illustNum <= 0)
        {
            StartCoroutine(CharacterPicture(rankinfo.picURL));
            FaceTexture.gameObject.SetActive(true);
            illustSprite.gameObject.SetActive(false);
        }
        else
        {
            FaceTexture.gameObject.SetActive(false);
            illustSprite.gameObject.SetActive(true);
            illustSprite.spriteName = GlobalManager.instance.illustKeyDic[rankinfo.illustNum];                 
        }
        NickName.text = rankinfo.nickname;

        // Kinds not listed here leave RankingValue as it was.
        switch (kind)
        {
            case RankingKind.HOOLA_CNT:
                RankingValue.text = rankinfo.rankData.ToString() + "회";
                break;
            case RankingKind.BEST_OWN_GOLD:
                RankingValue.text = Utility.GetMoneyString(rankinfo.rankData, false);
                break;
            case RankingKind.BEST_WIN_GOLD:
                RankingValue.text = Utility.GetMoneyString(rankinfo.rankData, false);
                break;
        }

        NickName.text = rankinfo.nickname.ToString();
    }



    /// <summary>
    /// 자기 캐릭터의 사진을 가져옴
    /// </summary>
    /// <param name="picture">사진의 URL</param>
    /// <returns></returns>
    IEnumerator CharacterPicture(string picture)
    {
        // The texture is assigned only after the download completes, so the face stays as it was
        // until then.
        WWW www = new WWW(picture); // obtain the picture from webSite
        yield return www;
        FaceTexture.mainTexture = www.texture;
    }
}
