/*
 * Lobby event popup whose image comes from Resources under Image/Textures/EventPopup. Both Init
 * overloads wire two close buttons. Each removes this popup from lobbyManager.eventPopupList,
 * hides the shared panel once the list is empty, stores a PlayerPrefs flag under the popup's key
 * and destroys the popup. The "today" button stores 1 and the exit button stores 2. The first
 * overload keys by the GameEventKind name and shows a period for OPEN events; the second keys by
 * the given string.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventPopup : MonoBehaviour
{
    public UIButton btnToDayCencel;
    public UIButton btnExit;
    public UITexture texPopup;

    public GameEventKind eventKind;
    public UILabel lbPeriod;

    public void Init(LobbyManager lobbyManager, EventInfo info)
    {
        eventKind = info.kind;

        // If no texture is found, texPopup keeps whatever texture it already had.
        var texture = Resources.Load<Texture>(string.Format("Image/Textures/EventPopup/{0}", info.kind.ToString()));

        if (texture != null)
        {
            texPopup.mainTexture = texture;
            texPopup.MakePixelPerfect();
        }

        // Only OPEN events show a period, written as month/day start and end with no padding and
        // no year.
        if (info.kind == GameEventKind.OPEN)
        {
            var str = "* 기간 : " + info.startTime.Month.ToString() + "/" + info.startTime.Day.ToString() + " ~ ";
            str += info.endTime.Month.ToString() + "/" + info.endTime.Day.ToString();

            lbPeriod.text = str;
        }
        else
        {
            lbPeriod.text = string.Empty;
        }

        btnToDayCencel.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            // The popup is found by reference. If it is not in the list, nothing is removed, but
            // the panel is still hidden when the list is empty.
            var obj = lobbyManager.eventPopupList.Find((x) => x == this.gameObject);
            if (obj != null)
                lobbyManager.eventPopupList.Remove(obj);

            if (lobbyManager.eventPopupList.Count == 0)
                lobbyManager.eventPopupPanelTrans.gameObject.SetActive(false);

            // Flag 1 marks the popup as dismissed for today. Attendance deletes these event-kind
            // keys when a new calendar day begins.
            PlayerPrefs.SetInt(eventKind.ToString(), 1);
            Destroy(gameObject);
        }));

        btnExit.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            var obj = lobbyManager.eventPopupList.Find((x) => x == this.gameObject);
            if (obj != null)
                lobbyManager.eventPopupList.Remove(obj);

            if (lobbyManager.eventPopupList.Count == 0)
                lobbyManager.eventPopupPanelTrans.gameObject.SetActive(false);

            // Exit writes 2 only when the key is not already 1, so it never overwrites a "today"
            // dismissal. The string overload below writes 2 unconditionally.
            if (PlayerPrefs.GetInt(eventKind.ToString()) != 1)
            {
                PlayerPrefs.SetInt(eventKind.ToString(), 2);
            }
            Destroy(gameObject);
            
        }));
    }

    public void Init(LobbyManager lobbyManager, string strInfo)
    {
        var texture = Resources.Load<Texture>(string.Format("Image/Textures/EventPopup/{0}", strInfo));

        if (texture != null)
        {
            texPopup.mainTexture = texture;
            texPopup.MakePixelPerfect();
        }
        
        lbPeriod.text = string.Empty;

        btnToDayCencel.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            var obj = lobbyManager.eventPopupList.Find((x) => x == this.gameObject);
            if (obj != null)
                lobbyManager.eventPopupList.Remove(obj);

            if (lobbyManager.eventPopupList.Count == 0)
                lobbyManager.eventPopupPanelTrans.gameObject.SetActive(false);

            // The key is the string name itself, so the same name used in both overloads would
            // share one flag.
            PlayerPrefs.SetInt(strInfo.ToString(), 1);
            Destroy(gameObject);
        }));

        btnExit.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            var obj = lobbyManager.eventPopupList.Find((x) => x == this.gameObject);
            if (obj != null)
                lobbyManager.eventPopupList.Remove(obj);

            if (lobbyManager.eventPopupList.Count == 0)
                lobbyManager.eventPopupPanelTrans.gameObject.SetActive(false);

            PlayerPrefs.SetInt(strInfo.ToString(), 2);
            Destroy(gameObject);

        }));
    }
}
