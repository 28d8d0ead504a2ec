/*
 * One day slot of the attendance panel. Init shows the day number, reward icon and reward text and
 * resets the claimed mark. AttendComplete shows a dimmed, still mark for a day claimed earlier,
 * and AttendPlay shows a full-opacity mark with a scale animation for the day being claimed now.
 */
using UnityEngine;

public class AttendanceDay : MonoBehaviour
{
    public UILabel lbDay;
    public AttendItem attendItem;

    public UISprite spComplete;
    public UISprite spItemIcon;
    public TweenScale ts;
    public UILabel lbKindInfo;

    public void Init(int day, AttendItem _attendItem)
    {
        lbDay.text = day.ToString();
        attendItem = _attendItem;
        // The mark and the tween are reset first, so a slot that is set up again loses any earlier
        // claimed state.
        spComplete.gameObject.SetActive(false);
        spComplete.color = Color.white;
        ts.enabled = false;
        spItemIcon.spriteName = cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[attendItem.kind].Value;
        spItemIcon.MakePixelPerfect();

        // The text is the name from itemKindbyNameEndKey followed by the formatted count.
        // Attendance reuses this label as its popup text.
        lbKindInfo.text = string.Format("{0} {1}", cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[attendItem.kind].Key, Utility.GetMoneyString(_attendItem.count, true));

        // 프로필꾸미기 슬롯만 1/2 크기로 사용
        switch (attendItem.kind)
        {
            // These two kinds are set to half size after MakePixelPerfect; other kinds are left as
            // MakePixelPerfect set them.
            case ItemKind.SCORE_RESET:
            case ItemKind.NICKNAME_CHANGE:
                spItemIcon.transform.localScale = Vector3.one / 2;
                break;
        }
    }

    public void AttendComplete()
    {
        ts.enabled = false;
        spComplete.gameObject.SetActive(true);
        // The 70% alpha sets earlier days apart from today's full-opacity mark, which AttendPlay
        // sets.
        spComplete.color = new Color(1, 1, 1, 0.7f);
    }

    public void AttendPlay()
    {
        spComplete.color = Color.white; 
        spComplete.gameObject.SetActive(true);
        ts.enabled = true;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
}
