/*
 * Shows the lobby's daily attendance panel once per calendar day until 28 days are claimed. Init
 * reads the shared attendance record from the GlobalManager singleton and fills one AttendanceDay
 * slot per reward item. It marks the days already claimed and builds the final-reward text. The
 * button handler animates today's slot or the final reward and shows a one-button popup. It then
 * sends the check request and advances the local record, so a later Init on the same day keeps the
 * panel hidden. Init must run before the button is clicked, because the handler indexes
 * attendanceDayAry.
 */
using System;
using UnityEngine;

public class Attendance : MonoBehaviour
{
    public UIButton btnAttendance;

    public AttendanceDay[] attendanceDayAry;
    public UISprite spLastItemIcon;
    public UISprite spLastComplete;
    public UILabel lbLastKindText;
    public TweenScale ts;

    public void Init(LobbyManager lobby)
    {
        // The panel starts hidden and is only activated at the end of the new-day branch, so every
        // early return leaves it closed.
        gameObject.SetActive(false);

        if (cSingleton<GlobalManager>.instance.attendInfo.attendDay >= 28)
            return;

        // The date is packed as year*10000 + month*100 + day, so a plain integer comparison orders
        // calendar days and ignores the time of day. The day fills the units and tens, the month
        // the hundreds and thousands, and the year outweighs both.
        var attendInfoNumber = cSingleton<GlobalManager>.instance.attendInfo.attendTime.Year * 10000 + cSingleton<GlobalManager>.instance.attendInfo.attendTime.Month * 100 + cSingleton<GlobalManager>.instance.attendInfo.attendTime.Day;
        var dateTimeNowNumber = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;

        // Only a last attendance on an earlier calendar day opens the panel; a record from today
        // or a later day leaves it hidden.
        if (attendInfoNumber < dateTimeNowNumber)
        {
            // EventPopup stores its close flags in PlayerPrefs under the event kind name, so
            // deleting these keys lets those popups show again on the new day.
            foreach (EventInfo info in cSingleton<GlobalManager>.instance.eventInfoList)
            {
                // 이벤트 팝업 오늘무시 클리어
                PlayerPrefs.DeleteKey(info.kind.ToString());
            }
            PlayerPrefs.DeleteKey("EVENT_100");

            // The true argument includes inactive children, and the hierarchy order of the slots
            // decides which slot is day 1, day 2 and so on.
            attendanceDayAry = GetComponentsInChildren<AttendanceDay>(true);

            // Server items beyond the number of slots are skipped, so an array longer than the
            // panel cannot index past attendanceDayAry.
            for (int i = 0; i < cSingleton<GlobalManager>.instance.attendInfo.itemArray.Length; i++)
            {
                // 출첵이 무한루프되거나 할 경우 이미지가 없는 필드가 생겨 그에 따른 에러 방지
                if (i >= attendanceDayAry.Length)
                    continue;

                attendanceDayAry[i].Init(i + 1, cSingleton<GlobalManager>.instance.attendInfo.itemArray[i]);

                var day = i + 1;

                // Day numbers are 1-based. With attendDay 3, the slots at indices 0, 1 and 2 are
                // shown as claimed.
                if (day <= cSingleton<GlobalManager>.instance.attendInfo.attendDay)
                {
                    attendanceDayAry[i].AttendComplete();
                }
            }

            spLastComplete.gameObject.SetActive(false);

            // The label text is built one item per line: the first item stands alone and each
            // later one is appended after a newline, as in "A 100\nB 5". An empty lastArray leaves
            // the label empty.
            var str = string.Empty;
            for (int i = 0; i < cSingleton<GlobalManager>.instance.attendInfo.lastArray.Length; i++)
            {
                var attendItem = cSingleton<GlobalManager>.instance.attendInfo.lastArray[i];

                if (i == 0)
                {
                    str = string.Format("{0} {1}", cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[attendItem.kind].Key, Utility.GetMoneyString(attendItem.count, true));
                }
                else
                {
                    str = string.Format("{0}\n{1} {2}", str, cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[attendItem.kind].Key, Utility.GetMoneyString(attendItem.count, true));
                }
            }

            lbLastKindText.text = str;
            // The final-reward icon always uses the DIA sprite, whatever lastArray holds; it is
            // doubled after MakePixelPerfect sets its native size.
            spLastItemIcon.spriteName = cSingleton<GlobalManager>.instance.itemKindbyNameEndKey[ItemKind.DIA].Value;
            spLastItemIcon.MakePixelPerfect();
            spLastItemIcon.transform.localScale = Vector3.one * 2;

            if (cSingleton<GlobalManager>.instance.attendInfo.attendDay == 28)
            {
                spLastComplete.gameObject.SetActive(true);
            }

            btnAttendance.onClick.Add(new EventDelegate(() =>
            {
                // attendDay counts the days claimed before this click, so 27 or more means this
                // click claims day 28, the final reward, which has no slot. With attendDay 5, the
                // else branch plays slot index 5, which is day 6.
                if (cSingleton<GlobalManager>.instance.attendInfo.attendDay >= 27)
                {
                    LastAttendPlay();
                    // 팝업 띄워주기
                    var popup = cSingleton<GlobalManager>.instance.CreatePopup(lobby.cameraTrans);
                    string commonPopStr = string.Format("{0}", lbLastKindText.text);
                    popup.Init(CommonPopup.PopupType.OneButton, "출석 보상", commonPopStr, () =>
                    {
                        gameObject.SetActive(false);
                    });
                }
                else
                {
                    // Slot i holds day i+1, so the first unclaimed day is at index attendDay.
                    attendanceDayAry[cSingleton<GlobalManager>.instance.attendInfo.attendDay].AttendPlay();
                    // 팝업 띄워주기
                    var popup = cSingleton<GlobalManager>.instance.CreatePopup(lobby.cameraTrans);
                    // The popup text reuses the reward text that AttendanceDay.Init wrote into the
                    // slot's label.
                    string commonPopStr = attendanceDayAry[cSingleton<GlobalManager>.instance.attendInfo.attendDay].lbKindInfo.text;
                    popup.Init(CommonPopup.PopupType.OneButton, "출석 보상", commonPopStr, () =>
                    {
                        gameObject.SetActive(false);
                    });
                }

                // The request goes out without waiting for a reply, and the local record is
                // advanced right after it.
                RequestAttendCheck();

                cSingleton<GlobalManager>.instance.attendInfo.attendDay++;
                // Storing the current time makes the packed-date comparison fail on any later Init
                // on the same day.
                cSingleton<GlobalManager>.instance.attendInfo.attendTime = DateTime.Now;
            }));
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The request carries only the current user's id.
    /// </summary>
    void RequestAttendCheck()
    {
        var req = new AttendCheckRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
        };

        var dic = AttendCheckRequestParameters.GetParameters(req);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.AttendCheck, dic);
    }

    /// <summary>
    /// Restarts the final-reward scale tween from its beginning and shows its object.
    /// </summary>
    private void LastAttendPlay()
    {
        ts.enabled = true;
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.gameObject.SetActive(true);
    }
}
