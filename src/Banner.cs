/*
 * A single banner image loaded from Resources under Image/Textures/Banner with the path
 * "{name}_banner". The lobby overloads also wire the click: an event banner asks the lobby to open
 * that event's popup, and a named banner opens a store page for one of two names. The in-game
 * overloads only set the texture and add no click handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class Banner : MonoBehaviour
{
    public UIButton btnBanner;
    public UITexture texBanner;

    public void Init(LobbyManager lobbyManager, EventInfo info)
    {
        // The path comes from the enum name, so kind X loads Image/Textures/Banner/X_banner. If no
        // such asset exists, the texture is null.
        texBanner.mainTexture = Resources.Load<Texture>(string.Format("Image/Textures/Banner/{0}_banner", info.kind.ToString()));

        btnBanner.onClick.Add(new EventDelegate(() =>
        {
            lobbyManager.CreatePopup(info);
        }));
    }

    // 훌라 홍보용 배너
    public void Init(LobbyManager lobbyManager, string pngName)
    {
        texBanner.mainTexture = Resources.Load<Texture>(string.Format("Image/Textures/Banner/{0}_banner", pngName));

        btnBanner.onClick.Add(new EventDelegate(() =>
        {
            // Only these two names open a page; any other name gives a button that does nothing
            // when clicked.
            if (pngName == "써틴훌라")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.brarara.Thirtinhoola");
            }
            else if (pngName == "세븐훌라")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.Selvevan.SevenSelvevan");
            }
        }));
    }

    public void Init(InGameManager inGameManager, KeyValuePair<GameEventKind, int> info)
    {
        // Only the key picks the texture.
        texBanner.mainTexture = Resources.Load<Texture>(string.Format("Image/Textures/Banner/{0}_banner", info.Key.ToString()));
    }

    public void Init(InGameManager inGameManager, string pngName)
    {
        texBanner.mainTexture = Resources.Load<Texture>(string.Format("Image/Textures/Banner/{0}_banner", pngName));
    }
}
