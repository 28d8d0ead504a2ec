/*
 * Fills one game-record card from a SimpleScore: the game time, the other players with their gold
 * change, and the local player's own result, found by matching nicknames against GlobalManager.
 */
using UnityEngine;
using System.Text;

public class DorrilioRecordData : MonoBehaviour
{
    //시간.
    public UILabel playtimeLable;
    //참여 유저(ns프로토콜 참고)
    public UILabel[] recordPlayer;
    //획득한 금액(ns프로토콜 참고)
    public UILabel[] recordGold;
    //자신의 닉네임 내부적으로 판단하여 구분
    public UILabel MyNickLabel;
    //자신이 획득한 금액
    public UILabel MyGold;


    private const int number = 5;

    private StringBuilder builder;
    private string goldstring = string.Empty;

    /// <summary>
    /// PLUS_GOLD colors a non-negative sum for other players but only a positive one for the local
    /// player, so a zero result shows in MINUS_GOLD on the player's own line.
    /// </summary>
    public readonly Color32 PLUS_GOLD = new Color32(252, 189, 54,255);
    public readonly Color32 MINUS_GOLD = new Color32(224, 44, 44, 255);
    public readonly Color32 OHTHER_NICKNAME = new Color32(144, 148, 173, 255);
    public readonly Color32 MINE_NICKNAME = new Color32(177, 193, 248, 255);

    /// <summary>
    /// 게임 데이터 세팅
    /// </summary>
    /// <param name="scoredata">참여유저,획득한 금액,판별번호</param>
    public void SetRecordData(SimpleScore scoredata)
    {
        int index = 0;
        int my = 0;

        // Clears the four player rows before filling them.
        for (int i = 0; i < 4; i++)
        {
            playtimeLable.text = string.Empty;
            recordPlayer[i].text = string.Empty;
            recordGold[i].text = string.Empty;
        }
 
        System.DateTime gameTime = scoredata.gameTime;
        // Writes year.month.day, then a colored hour, minute and second line; no field is
        // zero-padded, so 9 minutes shows as 9.
        string date = string.Format("{0}.{1}.{2}\n[FCBD36FF]{3}시{4}분{5}초[-]", gameTime.Year.ToString(), gameTime.Month.ToString(), gameTime.Day.ToString(), gameTime.Hour.ToString(), gameTime.Minute.ToString(), gameTime.Second.ToString());
        playtimeLable.text = date;


        // The entry whose nickname equals the user's is stored in my and skipped. The rest fill
        // rows in order through index, so the rows stay packed even when the player's own entry is
        // in the middle.
        for (int i = 0; i < scoredata.nsArray.Length; ++i)
        {
            //나 자신은 판별하지 않는다.
            if (scoredata.nsArray[i].nickname == GlobalManager.instance.user.nickname)
            {
                my = i;
                continue;
            }
            else
            {
                recordPlayer[index].color = OHTHER_NICKNAME;
                if (scoredata.nsArray[i].sum >= 0)
                {
                    recordGold[index].color = PLUS_GOLD;
                }
                else
                {
                    recordGold[index].color = MINUS_GOLD;
                }

                goldstring = Utility.GetMoneyString(scoredata.nsArray[i].sum, false);
                recordPlayer[index].text = scoredata.nsArray[i].nickname;
                recordGold[index].text = goldstring;
                ++index;
            }
        }


        MyNickLabel.text = GlobalManager.instance.user.nickname;
        // A positive sum gets a "+ " prefix; zero and negative sums are formatted as they are.
        if(scoredata.nsArray[my].sum > 0)
        {
            MyGold.color = PLUS_GOLD;
            MyGold.text = "+ " + Utility.GetMoneyString(scoredata.nsArray[my].sum, false);
        }
        else
        {
            MyGold.color = MINUS_GOLD;
            MyGold.text = Utility.GetMoneyString(scoredata.nsArray[my].sum, false);
        }

    }

}
