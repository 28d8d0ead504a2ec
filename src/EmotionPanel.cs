/*
 * Drives the in-game emote menu. Select_Emotion shows the chosen emote on the local player's
 * Emotion, sends it to the server under OperationCode.SendEmoji, then blocks further picks for
 * three seconds. Emotes broadcast by the server arrive in OnReceiveEmotionResponse, which skips
 * the local player's own position and plays the emote on the Emotion picked through
 * InGameManager's slot mapping. The receive handler is registered in Start, before the buttons are
 * wired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmotionPanel : MonoBehaviour {

    public UIButton EmotionOpenButton;
    public UIButton EmotionCloseButton;
    public GameObject spEmotionBG;
    /// <summary>
    /// Select_Emotion always uses index 0 for the local player's own emotes. Received emotes use
    /// the index returned by InGameManager.GetClientSlot.
    /// </summary>
    public Emotion[] emotionss;
    public GameObject ChioceEmotionObj;
    public UIButton[] emotionbutton;

    InGameManager ingameManager;

    /// <summary>
    /// Cleared for three seconds by EmotionCount after each pick; while it is false, Select_Emotion
    /// ignores clicks.
    /// </summary>
    bool ClickAble = true;

    private void Awake()
    {
        // Looks up the manager by GameObject name, so the scene needs an object named
        // InGameManager that carries that component.
        ingameManager = GameObject.Find("InGameManager").GetComponent<InGameManager>();
    }

    void Start()
    {

        cSingleton<ClientPeer>.instance.RegisterReceiveNotification(OperationCode.SendEmoji, OnReceiveEmotionResponse);


        ButtonInit();
    }

    void ButtonInit()
    {
        EventDelegate.Add(EmotionOpenButton.onClick, Click_EmotionOpenButton);
        EventDelegate.Add(EmotionCloseButton.onClick, Click_EmotionCloseButton);
        // Buttons map to emotes by array position, so emotionbutton needs at least twelve entries
        // in this order.
        EventDelegate.Add(emotionbutton[0].onClick, Click_HI);
        EventDelegate.Add(emotionbutton[1].onClick, Click_Hurry);
        EventDelegate.Add(emotionbutton[2].onClick, Click_Huk);
        EventDelegate.Add(emotionbutton[3].onClick, Click_Thx);
        EventDelegate.Add(emotionbutton[4].onClick, Click_COng);
        EventDelegate.Add(emotionbutton[5].onClick, Click_Angry);
        EventDelegate.Add(emotionbutton[6].onClick, Click_Sorry);
        EventDelegate.Add(emotionbutton[7].onClick, Click_Nice);
        EventDelegate.Add(emotionbutton[8].onClick, Click_Lucky);
        EventDelegate.Add(emotionbutton[9].onClick, Click_Meet_Again);
        EventDelegate.Add(emotionbutton[10].onClick, Click_Oh_My_God);
        EventDelegate.Add(emotionbutton[11].onClick, Click_Its_Okay);
        // Starts with the menu, its background and the close button hidden.
        Click_EmotionCloseButton();
    }
    /// <summary>
    /// 이모션메뉴 열기
    /// </summary>
    void Click_EmotionOpenButton()
    {
        spEmotionBG.SetActive(true);
        ChioceEmotionObj.SetActive(true);
        EmotionCloseButton.gameObject.SetActive(true);
    }
    /// <summary>
    /// 이모션메뉴 닫기
    /// </summary>
    void Click_EmotionCloseButton()
    {
        spEmotionBG.SetActive(false);
        ChioceEmotionObj.SetActive(false);
        EmotionCloseButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// "하이" 이모션
    /// </summary>
    void Click_HI()
    {
        Select_Emotion(eEmotion.HELLO);
    }
    /// <summary>
    /// "빨리해" 이모션
    /// </summary>
    void Click_Hurry()
    {
        Select_Emotion(eEmotion.HURRY);
    }
    /// <summary>
    /// "흑"이모션
    /// </summary>
    void Click_Huk()
    {
        Select_Emotion(eEmotion.HUK);
    }
    /// <summary>
    /// "감사" 이모션
    /// </summary>
    void Click_Thx()
    {
        Select_Emotion(eEmotion.THANKS);
    }
    /// <summary>
    /// "축하해" 이모션
    /// </summary>
    void Click_COng()
    {
        Select_Emotion(eEmotion.CONGNA);
    }
    /// <summary>
    /// "화남" 이모션
    /// </summary>
    void Click_Angry()
    {
        Select_Emotion(eEmotion.ANGRY);
    }
    /// <summary>
    /// "미안해" 이모션
    /// </summary>
    void Click_Sorry()
    {
        Select_Emotion(eEmotion.SORRY);
    }
    /// <summary>
    /// "좋아" 이모션
    /// </summary>
    void Click_Nice()
    {
        Select_Emotion(eEmotion.NICE);
    }
    /// <summary>
    /// "럭키" 이모션
    /// </summary>
    void Click_Lucky()
    {
        Select_Emotion(eEmotion.LUCKY);
    }
    void Click_Meet_Again()
    {
        Select_Emotion(eEmotion.MEET_AGAIN);
    }
    void Click_Oh_My_God()
    {
        Select_Emotion(eEmotion.OH_MY_GOD);
    }
    void Click_Its_Okay()
    {
        Select_Emotion(eEmotion.ITS_OKAY);
    }

    /// <summary>
    /// 이모션 선택
    /// </summary>
    /// <param name="emotion"></param>
    void Select_Emotion(eEmotion emotion)
    {
        // During the cool-down the click returns before anything is hidden, so the menu stays
        // open.
        if (ClickAble == false) return;
        ChioceEmotionObj.SetActive(false);
        spEmotionBG.SetActive(false);
        // The local emote is shown at once instead of waiting for the server's echo.
        // OnReceiveEmotionResponse skips responses for this player's position.
        emotionss[0].ExpressEmotion(emotion);
        RequestSendEmoji(emotion);
        StartCoroutine(EmotionCount());
    }

    private void RequestSendEmoji(eEmotion emotion)
    {
        EmotionCloseButton.gameObject.SetActive(false);
        // 이모티콘 보내기
        SendEmojiRequest request = new SendEmojiRequest() {
            roomId = GlobalManager.instance.user.roomId,
            pos = GlobalManager.instance.myPlayerPos,
            emojiNo = (int)emotion
        };
        // The request carries the enum's integer value as emojiNo, which OnReceiveEmotionResponse
        // casts back to eEmotion.
        Dictionary<byte, object> parameters = SendEmojiRequestParameters.GetParameters(request);
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.SendEmoji, parameters);
    }

    IEnumerator EmotionCount()
    {
        ClickAble = false;
        yield return new WaitForSeconds(3);
        ClickAble = true;
    }

    void OnReceiveEmotionResponse(Dictionary<byte, object> parameters)
    {
        SendEmojiResponse response = SendEmojiResponseParameters.GetResponse(parameters);

        // The response is parsed here, but the UI work is handed to ReceiveManager as a delegate
        // rather than run inside the network callback.
        ReceiveManager.instance.SetReceiveAction(delegate
        {
            // Responses for this player's own position are ignored, as are responses with an
            // emojiNo of zero or less.
            if (response.pos != GlobalManager.instance.myPlayerPos && response.emojiNo > 0)
            {
                // For example, if GetClientSlot maps the sender's position to 2, the emote plays
                // on emotionss[2].
                int clientSlot = ingameManager.GetClientSlot(response.pos);
                emotionss[clientSlot].ExpressEmotion((eEmotion)response.emojiNo, true);
            }
        });
    }
}
