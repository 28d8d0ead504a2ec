/*
 * Sets up a quit-confirmation popup. EscapePopupInit attaches the click handlers: OK quits the
 * application, Cancel destroys the popup, and each banner button opens its own fixed URL. Every
 * handler plays the button sound first.
 */
using UnityEngine;

public class EscapePopup : MonoBehaviour {
    public UIButton btnOk;
    public UIButton btnCancel;

    public UISprite spBanner;
    public UIButton btnBanner_SevenHoola;
    public UIButton btnBanner_ThirteenHoola;

    /// <summary>
    /// Call this once per popup instance, because each call adds another handler to every button.
    /// </summary>
    public void EscapePopupInit()
    {
        string url_SevenHoola = "https://apps.example/details?id=com.example.cardgame7";

        string url_ThirteenHoola = "https://apps.example/details?id=com.example.cardgame13";

        EventDelegate.Add(btnOk.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            QuitCommon();
        });
        EventDelegate.Add(btnCancel.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Destroy(gameObject);
        });
        EventDelegate.Add(btnBanner_SevenHoola.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Application.OpenURL(url_SevenHoola);
        });
        EventDelegate.Add(btnBanner_ThirteenHoola.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Application.OpenURL(url_ThirteenHoola);
        });
    }

    void QuitCommon()
    {
        Application.Quit();
    }
}
