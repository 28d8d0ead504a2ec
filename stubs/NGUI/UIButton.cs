// Stands in for NGUI's UIButton, UIToggle, UIToggledObjects and UIInput. OnClick is the message a
// tap sends; the Player calls it in place of a tap.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    string mNormalSprite;

    /// <summary>
    /// The sprite the button shows at rest; setting it also sets the UISprite on the button.
    /// </summary>
    public string normalSprite
    {
        get
        {
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    /// <summary>
    /// A tap: runs onClick if the button is enabled and active and its collider (if any) is on.
    /// </summary>
    public void OnClick()
    {
        if (NGUITools.CanTouch(this))
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIToggle : MonoBehaviour
{
    /// <summary>
    /// Run when value changes.
    /// </summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>
    /// Toggles that share a non-zero group are radio buttons: turning one on turns the others off,
    /// and a tap does not turn off the one that is on.
    /// </summary>
    public int group;

    static List<UIToggle> list = new List<UIToggle>();

    [SerializeField]
    bool mValue;

    public bool value
    {
        get
        {
            return mValue;
        }
        set
        {
            if (mValue != value)
            {
                mValue = value;
                if (value && group != 0)
                {
                    foreach (UIToggle other in list.ToArray())
                    {
                        if (other != this && other != null && other.group == group)
                        {
                            other.value = false;
                        }
                    }
                }
                EventDelegate.Execute(onChange);
            }
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// A tap: flips value if the toggle is enabled and active and its collider (if any) is on.
    /// </summary>
    public void OnClick()
    {
        if (NGUITools.CanTouch(this) && !(group != 0 && mValue))
        {
            value = !value;
        }
    }
}

/// <summary>
/// Shows the objects in activate while the UIToggle on the same object is on, hides them while off.
/// </summary>
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    UIToggle mToggle;

    void Awake()
    {
        Listen();
    }

    void Start()
    {
        Listen();
    }

    void Listen()
    {
        if (mToggle == null)
        {
            mToggle = GetComponent<UIToggle>();
            if (mToggle != null)
            {
                EventDelegate.Add(mToggle.onChange, Follow);
            }
        }
    }

    void Follow()
    {
        foreach (GameObject go in activate)
        {
            if (go != null)
            {
                go.SetActive(mToggle.value);
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}
