/*
 * Shows a nickname entry popup built on CommonPopup. InputPopupInit clears the label and replays
 * the tween. It wires OK to send a nickname-change request and Cancel to close the popup. It also
 * starts a per-frame coroutine that strips line breaks from the typed text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputPopup : CommonPopup {

    public UILabel lbInput;
    public Coroutine coroutine;

    public void InputPopupInit()
    {
        lbInput.text = string.Empty;
        ts.ResetToBeginning();
        ts.PlayForward();
        callback = () => {
            RequestNicknameChange(lbInput.text);
        };
        // OK runs the callback before destroying the popup, so the request carries the label text
        // as it is at the moment of the click.
        EventDelegate.Add(btnOk.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            if (callback != null)
            {
                callback();
            }
            Destroy(gameObject);
        });
        EventDelegate.Add(btnCencel.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Destroy(gameObject);
        });
        grid.Reposition();

        coroutine = StartCoroutine(CoNicknameCheck());
    }

    void RequestNicknameChange(string name)
    {
        NicknameChangeRequest nicknameChangeRequest = new NicknameChangeRequest()
        {
            userId = cSingleton<GlobalManager>.instance.user.userId,
            nickname = name
        };

        Dictionary<byte, object> parameter = NicknameChangeRequestParameters.GetParameters(nicknameChangeRequest);

        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.NicknameChange, parameter);

        // The requested name is stored in GlobalManager as soon as the request is sent.
        cSingleton<GlobalManager>.instance.changeNickname = name;

        // Ends the line-break stripping loop once the name has been submitted.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    IEnumerator CoNicknameCheck()
    {
        while(true)
        {
            string strnickname = lbInput.text;
            // Runs every frame so the nickname stays on one line. For example, "ab\r\ncd" becomes
            // "abcd".
            strnickname = strnickname.Replace("\r", string.Empty);
            strnickname = strnickname.Replace("\n", string.Empty);
            lbInput.text = strnickname;
            yield return null;
        }
    }
}
