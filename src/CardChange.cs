/*
 * Card-set picker opened from the profile screen. Init collects the set buttons, binds each to its
 * index, moves the selection marker onto the user's current set and hides the panel. A click sends
 * the change to the server, updates the user record and the global card setting, refreshes the
 * profile view and moves the marker. Card numbers are 1-based and button indices are 0-based.
 */
using UnityEngine;

public class CardChange : MonoBehaviour
{
    public GameObject objCardSets;
    public UIButton[] btnsCardSet;

    public GameObject objSelect;

    public ProfileSetting profileSetting;
    public UIButton btnExit;

    public void Init(ProfileSetting profileSet)
    {
        profileSetting = profileSet;
        // The hierarchy order of the buttons decides which card number each one maps to.
        btnsCardSet = objCardSets.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < btnsCardSet.Length; i++)
        {
            // A copy is taken for each pass, so each lambda captures its own index and not the
            // single loop variable shared by every pass.
            int indexBtn = i;
            btnsCardSet[i].onClick.Add(new EventDelegate(() => {
                OnClickCardSetting(indexBtn);
            }));
        }
        // cardNum is 1-based, so cardNum 3 selects btnsCardSet[2]. A cardNum of 0, or one above
        // the button count, would throw here.
        objSelect.transform.position = btnsCardSet[cSingleton<GlobalManager>.instance.user.cardNum - 1].transform.position;
        btnExit.onClick.Add(new EventDelegate(() =>
        {
            this.gameObject.SetActive(false);
        }));

        gameObject.SetActive(false);
    }

    private void OnClickCardSetting(int index)
    {
        Debug.Log("CardSetting index : " + index);
        // The request is sent before the local state changes, and no reply is awaited.
        RequestUserSettingChange(UserSettingType.CARD, PortraitType.PICTURE, index + 1);
        cSingleton<GlobalManager>.instance.user.cardNum = index + 1;
        cSingleton<GlobalManager>.instance.SetCardSetting(index + 1);

        profileSetting.CardChage();
        objSelect.transform.position = btnsCardSet[cSingleton<GlobalManager>.instance.user.cardNum - 1].transform.position;
    }

    /// <summary>
    /// Packs the user id, setting type, portrait type and number into the parameter dictionary sent
    /// with UserSettingChange.
    /// </summary>
    void RequestUserSettingChange(UserSettingType settingType, PortraitType portType, int index)
    {
        var req = new UserSettingChangeRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            setType = settingType,
            poType = portType,
            num = index
        };

        var dic = UserSettingChangeRequestParameters.GetParameters(req);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.UserSettingChange, dic);
    }
}
