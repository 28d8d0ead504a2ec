/*
 * Runs the settings window: four on/off toggle pairs for music, effects, voice and push, plus
 * external pages, a help panel, a support web view and coupon entry. Awake sets each pair from the
 * flags in GlobalManager. Each toggle click writes the flag back and stores it in PlayerPrefs as 1
 * or 0, so the choice lasts after a restart. Only the music switch also acts at once, through
 * SoundManager. Coupon codes are sent to the server with the user id as a UseCoupon operation.
 */
using System.Collections.Generic;
using UnityEngine;

public class DorrilioSettingPanel : MonoBehaviour
{
    /// <summary>
    /// 라지판
    /// </summary>
    public GameObject LargeSetting;
    public LobbyManager lobbymanager;
    public GameObject ExplainPanel;

    [Header("SettingButton")]
    public UIButton BGM_ON;
    public UIButton BGM_OFF;
    public UIButton EffectSound_ON;
    public UIButton EffectSound_OFF;
    public UIButton Push_ON;
    public UIButton Push_OFF;
    public UIButton Voice_ON;
    public UIButton Voice_OFF;

    [Header("SettingButton2")]
    public UIButton NoticeButton;
    public UIButton TermButton;
    public UIButton ExplainButton;
    public UIButton ServicecenterButton;
    public UIButton CouponButton;
    public UILabel IDstring;
    public UIButton ExitButton;

    
    public UIButton CouponOKbutton;
    public UIButton CouponCancelbutton;
    public UILabel InputLabel;
    public UIInput InputText;
    public GameObject CouponObj;

    public QnAWebView webview;


    /// <summary>
    /// UIToggle components from the on/off buttons, cached in Awake; each pair is set so that
    /// exactly one side is checked.
    /// </summary>
    private UIToggle bgmon;
    private UIToggle bgmoff;
    private UIToggle effectsoundon;
    private UIToggle effectsoundoff;
    private UIToggle voiceon;
    private UIToggle voiceoff;
    private UIToggle pushon;
    private UIToggle pushoff;

    void Awake()
    {
        bgmon = BGM_ON.GetComponent<UIToggle>();
        bgmoff = BGM_OFF.GetComponent<UIToggle>();
        effectsoundon = EffectSound_ON.GetComponent<UIToggle>();
        effectsoundoff = EffectSound_OFF.GetComponent<UIToggle>();
        voiceon = Voice_ON.GetComponent<UIToggle>();
        voiceoff = Voice_OFF.GetComponent<UIToggle>();
        pushon = Push_ON.GetComponent<UIToggle>();
        pushoff = Push_OFF.GetComponent<UIToggle>();
        // Each setting follows the same pattern: a true flag checks the on toggle, and a false
        // flag checks the off toggle.
        if (GlobalManager.instance.isBGM)
        {
            bgmon.value = true;
            bgmoff.value = false;
        }
        else if(!GlobalManager.instance.isBGM)
        {
            bgmon.value = false;
            bgmoff.value = true;
        }
        if (GlobalManager.instance.isEffectSound)
        {
            effectsoundon.value = true;
            effectsoundoff.value = false;
        }
        else if(!GlobalManager.instance.isEffectSound)
        {
            effectsoundon.value = false;
            effectsoundoff.value = true;
        }
        if (GlobalManager.instance.isVoice)
        {
            voiceon.value = true;
            voiceoff.value = false;
        }
        else if(!GlobalManager.instance.isVoice)
        {
            voiceon.value = false;
            voiceoff.value = true;
        }
        if (GlobalManager.instance.isPush)
        {
            pushon.value = true;
            pushoff.value = false;
        }
        else if(!GlobalManager.instance.isPush)
        {
            pushon.value = false;
            pushoff.value = true;
        }

    }

    void Start()
    {
        EventDelegate.Add(NoticeButton.onClick, Click_NoticeButton);
        EventDelegate.Add(TermButton.onClick, Click_TermButton);
        EventDelegate.Add(ExplainButton.onClick, Click_ExplainButton);
        EventDelegate.Add(ServicecenterButton.onClick,Click_ServiceCenterButton);
        EventDelegate.Add(ExitButton.onClick, Click_BackButton);
        EventDelegate.Add(CouponButton.onClick, Click_CouponButton);
        EventDelegate.Add(CouponOKbutton.onClick, Click_CouponOkButton);
        EventDelegate.Add(CouponCancelbutton.onClick, Click_CouponCancelButton);

        // Shows the current nickname; NicknameUpdate repeats this after a rename.
        IDstring.text = GlobalManager.instance.user.nickname;

        EventDelegate.Add(BGM_ON.onClick, Click_BgmON);
        EventDelegate.Add(BGM_OFF.onClick, Click_BgmOFF);
        EventDelegate.Add(EffectSound_ON.onClick, Click_EffectSoundOn);
        EventDelegate.Add(EffectSound_OFF.onClick, Click_EffectSoundOff);
        EventDelegate.Add(Voice_ON.onClick, Click_VoiceSoundOn);
        EventDelegate.Add(Voice_OFF.onClick, Click_VoiceSoundff);
        EventDelegate.Add(Push_ON.onClick, Click_Pushon);
        EventDelegate.Add(Push_OFF.onClick, Click_Pushoff);
    }

    /// <summary>
    /// 닉네임 변경시 바로 업데이트
    /// </summary>
    public void NicknameUpdate()
    {
        IDstring.text = GlobalManager.instance.user.nickname;
    }


    /// <summary>
    /// 공지사항 보여줌
    /// </summary>
    void Click_NoticeButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        // Plays the click sound, then opens the notice page in the external browser.
        Application.OpenURL("https://community.example/notice");
    }


    /// <summary>
    /// 약관보여줌
    /// </summary>
    void Click_TermButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        Application.OpenURL("https://community.example/terms");
    }

    /// <summary>
    /// 게임방법
    /// </summary>
    void Click_ExplainButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        ExplainPanel.SetActive(true);
    }

    /// <summary>
    /// 서비스센터
    /// </summary>
    void Click_ServiceCenterButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        //회원 고유 id와 이름을 붙여서 웹을 열게된다.
        webview.Initalized();
        webview.LoadWebView();
    }

    /// <summary>
    /// 백버튼(라지창 닫기)
    /// </summary>
    void Click_BackButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        // Only hides the large panel; each setting was already saved when it was clicked.
        LargeSetting.SetActive(false);
    }

    /// <summary>
    /// 쿠폰누르면 쿠폰코드 입력가능.
    /// </summary>
    void Click_CouponButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        CouponObj.SetActive(true);
    }

    void Click_CouponOkButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        UseCouponRequest req = new UseCouponRequest();
        req.userId = GlobalManager.instance.user.userId;
        // The code is upper-cased before sending; for example, "ab12cd" is sent as "AB12CD".
        req.couponCode = InputText.value.ToUpper();
        System.Collections.Generic.Dictionary<byte, object> par = UseCouponRequestParameters.GetParameters(req);
        // The server reply is not handled here; the input box closes and clears right after
        // sending.
        ClientPeer.instance.SendOperation(OperationCode.UseCoupon, par);
        CouponObj.SetActive(false);
        InputText.value = string.Empty;
    }

    void Click_CouponCancelButton()
    {
        SoundManager.instance.Buttoneffectpaly();
        CouponObj.SetActive(false);
        // Clearing the input means the box is empty the next time it opens.
        InputText.value = string.Empty;
    }
    void Click_Pushon()
    {
        GlobalManager.instance.isPush = true;
        // PlayerPrefs finds values by the exact key string, so changing a key here loses the
        // stored choice unless the reading side changes with it.
        PlayerPrefs.SetInt("PUSH", 1);

    }
    void Click_Pushoff()
    {
        GlobalManager.instance.isPush = false;
        PlayerPrefs.SetInt("PUSH", 0);
    }
    /// <summary>
    /// BGM사운드 ON
    /// </summary>
    void Click_BgmON()
    {
        GlobalManager.instance.isBGM = true;
        PlayerPrefs.SetInt("BACKSOUND", 1);
        // Turning music on also starts the lobby music at once, and turning it off stops it.
        SoundManager.instance.LobbyBGMPlay();
    }

    /// <summary>
    /// BGM 사운드 off
    /// </summary>
    void Click_BgmOFF()
    {
        GlobalManager.instance.isBGM = false;
        PlayerPrefs.SetInt("BACKSOUND", 0);
        SoundManager.instance.BgmStop();
    }
    /// <summary>
    /// 이펙트사운드 ON 
    /// </summary>
    void Click_EffectSoundOn()
    {
        GlobalManager.instance.isEffectSound = true;
        // The effect and voice switches only change the flag and the stored value; nothing plays
        // or stops here.
        PlayerPrefs.SetInt("EFFECTSOUND", 1);
    }

    /// <summary>
    /// 이펙트 사운드 아님
    /// </summary>
    void Click_EffectSoundOff()
    {
        GlobalManager.instance.isEffectSound = false;
        PlayerPrefs.SetInt("EFFECTSOUND", 0);
    }
    /// <summary>
    /// 캐릭터 보이스 사운드
    /// </summary>
    void Click_VoiceSoundOn()
    {
        GlobalManager.instance.isVoice = true;
        PlayerPrefs.SetInt("VOICESOUOND", 1);
    }

    /// <summary>
    /// 음소거시킴
    /// </summary>
    void Click_VoiceSoundff()
    {
        GlobalManager.instance.isVoice = false;
        PlayerPrefs.SetInt("VOICESOUOND", 0);
    }
}
