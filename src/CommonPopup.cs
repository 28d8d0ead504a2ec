/*
 * Generic message popup. Init plays the open tween, sets the title and body, wires the buttons and
 * trims the layout by PopupType. OK plays the click sound, runs the callback if one is set and
 * destroys the popup; cancel plays the sound and destroys it. The None type hides both buttons and
 * the divider.
 */
using UnityEngine;

public class CommonPopup : MonoBehaviour
{
    public delegate void VoidDelegate();

    public enum PopupType
    {
        None = 0,
        OneButton = 1,
        TwoButton = 2,
    }

    public TweenScale ts;
    public UIGrid grid;
    public UIButton btnOk;
    public UIButton btnCencel;
    public UILabel lbText;
    public UILabel lbTitle;
    public GameObject lineObj;
    public VoidDelegate callback;

    public void Init(PopupType type, string title, string text, VoidDelegate del = null)
    {
        ts.ResetToBeginning();
        ts.PlayForward();

        // A null del leaves any callback stored earlier in place.
        if (del != null)
        {
            callback = del;
        }

        // Each button destroys the whole popup object, so a popup instance is used for one message
        // only.
        btnOk.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            if (callback != null)
            {
                callback();
            }
            Destroy(gameObject);
        }));

        btnCencel.onClick.Add(new EventDelegate(() =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Destroy(gameObject);
        }));

        lbTitle.text = title;
        lbText.text = text;

        switch (type)
        {
            case PopupType.None:
                btnOk.gameObject.SetActive(false);
                btnCencel.gameObject.SetActive(false);
                lineObj.SetActive(false);
                break;
            case PopupType.OneButton:
                // DestroyImmediate removes the cancel button at once, so the grid.Reposition below
                // lays out OK alone.
                DestroyImmediate(btnCencel.gameObject);
                break;
            case PopupType.TwoButton:
            default:
                break;
        }

        // Repositioning after the type is applied lays the grid out with only the buttons that
        // remain.
        grid.Reposition();
    }
}
