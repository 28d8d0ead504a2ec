/*
 * Runs the profile panel. Init wires the edit, card, record-reset and close buttons and hides the
 * photo and card sub-panels. It fills the nickname, best-gold and reset-count labels from the user
 * data in GlobalManager, and initializes the PhotoSetting and CardChange children before hiding
 * itself. The public refresh methods, such as CardChage, ProfilePhotoSettring, NicknameChange and
 * ScoreReset, only redraw labels and images from that shared user data, so callers must update the
 * data first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfileSetting : MonoBehaviour 
{
    /// <summary>
    /// 프로필 수정 버튼
    /// </summary>
    public UIButton btnProfileChange;
    /// <summary>
    /// 카드 변경 버튼
    /// </summary>
    public UIButton btnCardChange;
    /// <summary>
    /// 기록 초기화 버튼
    /// </summary>
    public UIButton btnRecordChange;

    /// <summary>
    /// 닫기 버튼
    /// </summary>
    public UIButton btnExit;

    /// <summary>
    /// 사진 변경 오브젝트
    /// </summary>
    public GameObject objProfileChange;
    /// <summary>
    /// 카드 변경 오브젝트
    /// </summary>
    public GameObject objCardChange;

    /// <summary>
    /// 닉네임
    /// </summary>
    public UILabel lbNickname;
    /// <summary>
    /// 가장 높은 소유금액
    /// </summary>
    public UILabel lbMaxOwnGold;
    /// <summary>
    /// 가장 높은 우승금액
    /// </summary>
    public UILabel lbMaxWinGold;

    /// <summary>
    /// 플레이어 사진
    /// </summary>
    public UITexture texProfile;

    /// <summary>
    /// Shown instead of texProfile when the portrait is an illustration; ProfilePhotoSettring
    /// switches between the two.
    /// </summary>
    public UISprite spProfile;

    public PhotoSetting photoSetting;
    public CardChange cardChange;

    /// <summary>
    /// 카드 사진 상위 오브젝트
    /// </summary>
    public GameObject objCardGrid;
    /// <summary>
    /// 카드 사진들
    /// </summary>
    public UISprite[] spCards;

    public UILabel lbCardInfo;

    public UILabel lbScoreResetCount;

    public void Init(LobbyManager lobbyM)
    {
        // Collects every card sprite under objCardGrid, inactive ones included, so CardChage can
        // swap all their atlases together.
        spCards = objCardGrid.GetComponentsInChildren<UISprite>(true);
        EventDelegate.Add(btnProfileChange.onClick, OnClickPhotoSetting);
        EventDelegate.Add(btnCardChange.onClick, OnClickCardSetting);
        EventDelegate.Add(btnRecordChange.onClick, delegate {
            OnClickRecordSetting(lobbyM);
        });

        EventDelegate.Add(btnExit.onClick, delegate {
            SoundManager.instance.Buttoneffectpaly();
            gameObject.SetActive(false);
            lobbyM.TopWidgetAllActive();
        });

        objProfileChange.SetActive(false);
        objCardChange.SetActive(false);

        lbNickname.text = GlobalManager.instance.user.nickname;
        lbMaxOwnGold.text = Utility.GetLongToString(GlobalManager.instance.user.bestOwnGold);
        lbMaxWinGold.text = Utility.GetLongToString(GlobalManager.instance.user.bestWinGold);
        lbScoreResetCount.text = GlobalManager.instance.user.scoreResetCnt.ToString() + " 개";


        // PhotoSetting.Init applies the saved photo through OnClickPhotoSelect, which also
        // triggers lobbyManager.ProfilePhotoChange during this setup.
        photoSetting.Init(lobbyM);
        cardChange.Init(this);

        // Applies the current card atlas and pack label once, so the panel is correct before it is
        // first shown.
        CardChage();
        gameObject.SetActive(false);
    }

    private void OnClickPhotoSetting()
    {
        SoundManager.instance.Buttoneffectpaly();
        objProfileChange.SetActive(true);
    }

    private void OnClickCardSetting()
    {
        SoundManager.instance.Buttoneffectpaly();
        objCardChange.SetActive(true);
    }

    private void OnClickRecordSetting(LobbyManager lobbyM)
    {
        SoundManager.instance.Buttoneffectpaly();

        // With at least one reset item, the user gets a confirm popup whose confirm callback sends
        // the request. With none, only a notice appears and nothing is sent.
        if (GlobalManager.instance.user.scoreResetCnt > 0)
        {
            CommonPopup popup = GlobalManager.instance.CreatePopup(lobbyM.cameraTrans);
            popup.Init(CommonPopup.PopupType.TwoButton, "전적 초기화", "전적 초기화를 하시겠습니까?", delegate {
                RequestScoreReset();
            });
        }
        else
        {
            CommonPopup popup = GlobalManager.instance.CreatePopup(lobbyM.cameraTrans);
            popup.Init(CommonPopup.PopupType.OneButton, "전적 초기화", "전적 초기화 아이템이 없습니다.");
        }
    }

    /// <summary>
    /// Sends only the user id. The count label does not change here; it changes only when
    /// ScoreReset is called.
    /// </summary>
    private void RequestScoreReset()
    {
        ScoreResetRequest request = new ScoreResetRequest()
        {
            userId = GlobalManager.instance.user.userId,
        };

        Dictionary<byte, object> parameters = ScoreResetRequestParameters.GetParameters(request);

        ClientPeer.instance.SendOperation(OperationCode.ScoreReset, parameters);
    }

    public void CardChage()
    {
        // Reassigning the atlas on every card sprite makes them all show the card pack currently
        // held in GlobalManager.
        for (int i = 0; i < spCards.Length; i++)
        {
            spCards[i].atlas = GlobalManager.instance.atlasCard;
        }

        // cardNum 2 selects the casual pack label; any other value falls back to the normal pack
        // label.
        if (GlobalManager.instance.user.cardNum == 2)
        {
            lbCardInfo.text = "카드팩 (캐주얼)";
        }
        else
        {
            lbCardInfo.text = "카드팩 (노멀)";
        }
    }

    public void ProfilePhotoSettring()
    {
        // Exactly one of texProfile and spProfile is active. The picture portrait shows the user's
        // texture; otherwise the sprite uses the name stored for illustNum in illustKeyDic.
        if(GlobalManager.instance.user.portraitType == PortraitType.PICTURE)
        {
            texProfile.gameObject.SetActive(true);
            spProfile.gameObject.SetActive(false);
            texProfile.mainTexture = GlobalManager.instance.user.urlTexture2D;

        }
        else
        {
            texProfile.gameObject.SetActive(false);
            spProfile.gameObject.SetActive(true);
            spProfile.spriteName = GlobalManager.instance.illustKeyDic[GlobalManager.instance.user.illustNum];
        }
    }

    public void NicknameChange()
    {
        lbNickname.text = GlobalManager.instance.user.nickname;
        photoSetting.NicknameChange();
    }

    public void ScoreReset()
    {
        lbScoreResetCount.text = GlobalManager.instance.user.scoreResetCnt.ToString() + " 개";
    }
}
