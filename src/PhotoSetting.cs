/*
 * Drives the profile-photo and voice selection panel. Init finds the photo buttons, labels and
 * sound toggles under their parent objects, wires each to a selection handler, and applies the
 * user's stored choices without sending anything. Later clicks highlight the chosen item, send a
 * UserSettingChange operation through ClientPeer, and update the user data in GlobalManager at
 * once. Photo index 0 means the picture, and higher indexes are illustrations. Voice numbers are
 * stored one higher than their toggle position.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhotoSetting : MonoBehaviour
{
    public GameObject objSelect;
    public GameObject objProfile;
    public UILabel[] lbPhoto;
    public UIButton[] btnPhoto;
    public UITexture texMyProfile;
    public GameObject objSoundButton;
    public SDToggle[] toggleSounds;
    public UILabel lbNickname;
    public UIButton btnNicknameChange;

    public LobbyManager lobbyManager;

    /// <summary>
    /// Gradient and outline colors for the selected photo label; the colorOff values below style
    /// every other label.
    /// </summary>
    public readonly Color32 colorOnTop = new Color32(250, 255, 241, 255);

    public readonly Color32 colorOnBottom = new Color32(202, 202, 202, 255);

    public readonly Color32 colorOnOutLine = new Color32(57, 34, 19, 255);

    public readonly Color32 colorOffTop = new Color32(116, 69, 38, 255);

    public readonly Color32 colorOffBottom = new Color32(116, 69, 38, 255);

    public readonly Color32 colorOffOutLine = new Color32(57, 34, 19, 255);

    public UIButton btnExit;

    public UILabel lbNicknameCount;

    public void Init(LobbyManager lobbyM)
    {
        lobbyManager = lobbyM;
        texMyProfile.mainTexture = GlobalManager.instance.user.urlTexture2D;
        // Buttons and labels are fetched with inactive children included and are indexed in
        // parallel, so button i must correspond to label i.
        btnPhoto = objProfile.GetComponentsInChildren<UIButton>(true);
        lbPhoto = objProfile.GetComponentsInChildren<UILabel>(true);

        for (int i = 0; i < btnPhoto.Length; i++)
        {
            // Copying i into a per-iteration local gives each closure its own index. Capturing i
            // directly would give every handler the final loop value.
            int photoNum = i;

            EventDelegate.Add(btnPhoto[i].onClick,delegate {
                OnClickPhotoSelect(photoNum);
            });
        }

        if (GlobalManager.instance.user.portraitType == PortraitType.PICTURE)//사진
        {
            // Passing false restores the saved selection on screen without sending a request;
            // lobbyManager.ProfilePhotoChange still runs.
            OnClickPhotoSelect(0, false);
        }
        else//일러스트
        {
            OnClickPhotoSelect(GlobalManager.instance.user.illustNum, false);
        }

        toggleSounds = objSoundButton.GetComponentsInChildren<SDToggle>(true);

        for (int i = 0; i < toggleSounds.Length; i++)
        {
            int soundNum = i;
            toggleSounds[i].Init(delegate {
                OnClickSoundSelect(soundNum);
            },false);
        }

        // voidceNum is stored one-based, so a stored 1 selects toggle 0.
        OnClickSoundSelect(GlobalManager.instance.user.voidceNum - 1, false);

        EventDelegate.Add(btnNicknameChange.onClick, delegate {
            OnClickNicknameChange(lobbyM);
        });
        lbNickname.text = GlobalManager.instance.user.nickname;
        lbNicknameCount.text = GlobalManager.instance.user.nickChangeCnt.ToString() + " 개";

        EventDelegate.Add(btnExit.onClick, delegate {
            gameObject.SetActive(false);
        });

        gameObject.SetActive(false);
    }

    public void OnClickNicknameChange(LobbyManager lobbyM)
    {
        // The input popup opens only while at least one nickname change is left; otherwise a
        // one-button notice is shown.
        if (GlobalManager.instance.user.nickChangeCnt > 0)
        {
            InputPopup popup = GlobalManager.instance.CreateInputPopup(lobbyM.cameraTrans);
            popup.InputPopupInit();
        }
        else
        {
            CommonPopup popup = GlobalManager.instance.CreatePopup(lobbyM.cameraTrans);
            popup.Init(CommonPopup.PopupType.OneButton, "닉네임 변경", "닉네임 변경권이 부족합니다.");
        }
    }

    public void OnClickPhotoSelect(int photoNum, bool request = true)
    {
        Debug.Log("photoNum : " + photoNum);
        // Moves the selection marker onto the clicked button. Then every label is reset to the off
        // colors before only photoNum is highlighted.
        objSelect.transform.position = btnPhoto[photoNum].transform.position;

        for (int i = 0; i < lbPhoto.Length; i++)
        {
            lbPhoto[i].gradientTop = colorOffTop;
            lbPhoto[i].gradientBottom = colorOffBottom;
            lbPhoto[i].effectColor = colorOffOutLine;
        }

        lbPhoto[photoNum].gradientTop = colorOnTop;
        lbPhoto[photoNum].gradientBottom = colorOnBottom;
        lbPhoto[photoNum].effectColor = colorOnOutLine;
        if (request)
        {
            // Index 0 switches to the picture and sends num 0; any other index is sent as the
            // illustration number. Local user data changes right after sending, without waiting
            // for a reply.
            if(photoNum == 0) {//사진 변경
                RequestUserSettingChange(UserSettingType.PORTRAIT_TYPE, PortraitType.PICTURE, 0);
                GlobalManager.instance.user.portraitType = PortraitType.PICTURE;
            } else {//일러스트 변경
                RequestUserSettingChange(UserSettingType.ILLUST, PortraitType.ILLUST, photoNum);
                GlobalManager.instance.user.portraitType = PortraitType.ILLUST;
                GlobalManager.instance.user.illustNum = photoNum;
            }
        }
        lobbyManager.ProfilePhotoChange();
    }

    public void OnClickSoundSelect(int soundNum, bool request = true)
    {
        Debug.Log("soundNum : " + soundNum);

        foreach(SDToggle toggle in toggleSounds)
        {
            toggle.Active(false);
        }
        toggleSounds[soundNum].Active(true);

        if (request)
        {
            // The toggle index is sent and stored plus one, so toggle 2 becomes voice 3, mirroring
            // the minus one applied in Init.
            RequestUserSettingChange(UserSettingType.VOICE, PortraitType.PICTURE, soundNum + 1);
            GlobalManager.instance.user.voidceNum = soundNum + 1;
        }
    }

    private void RequestUserSettingChange(UserSettingType settingType, PortraitType portType, int index)
    {
        UserSettingChangeRequest request = new UserSettingChangeRequest()
        {
            userId = GlobalManager.instance.user.userId,
            setType = settingType,
            poType = portType,
            num = index,
        };

        Dictionary<byte, object> parameters = UserSettingChangeRequestParameters.GetParameters(request);

        ClientPeer.instance.SendOperation(OperationCode.UserSettingChange, parameters);
    }

    public void NicknameChange()
    {
        lbNickname.text = GlobalManager.instance.user.nickname;
        lbNicknameCount.text = GlobalManager.instance.user.nickChangeCnt.ToString() + " 개";
    }
}
