/*
 * Two-state button: Active shows the front object when on and the back object when off. Init sets
 * the starting state and hooks the click. Each click flips the state, redraws it, and then calls
 * the stored callback, which can read isActive.
 */
using UnityEngine;

public class SDToggle : MonoBehaviour
{
    public delegate void VoidDelegate();                        // 콜백함수 형태의 선언

    public GameObject front;
    public GameObject back;
    public UIButton btn;
    public bool isActive;
    VoidDelegate callback;

    public void Init(VoidDelegate del, bool isactive = false)
    {
        isActive = isactive;
        Active(isActive);
        btn = gameObject.GetComponent<UIButton>();
        // Sizes the click collider to the front sprite, so the clickable area matches what is
        // drawn.
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(front.GetComponent<UISprite>().width, front.GetComponent<UISprite>().height);
        EventDelegate.Add(btn.onClick, new EventDelegate.Callback(()=>
        {
            BtnOnClick();
        }));
        if (del != null)
        {
            callback = del;

            // At init the callback fires only when the toggle starts active, so an off toggle
            // stays silent until clicked.
            if (isActive)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// Updates only state and visuals; it never invokes the callback.
    /// </summary>
    public void Active(bool isactive)
    {
        isActive = isactive;
        front.SetActive(isactive);
        back.SetActive(!isactive);
    }

    void BtnOnClick()
    {
        cSingleton<SoundManager>.instance.Buttoneffectpaly();
        if (isActive)
        {
            isActive = false;           
        }
        else
        {
            isActive = true;
        }

        Active(isActive);

        if (callback != null)
        {
            callback();
        }
    }
}
