// Stand-in for WebViewObject (the unity-webview plug-in): it shows nothing. It keeps the address it was
// asked to load and whether it is visible; the Player's `page TEXT` command hands TEXT to the page's
// callback through ReceivePageMessage, as the page's script would.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    Callback onMessage;

    public string url;
    public bool visible;

    public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback httpErr = null, bool enableWKWebView = false, Callback ld = null, bool hzscr = false)
    {
        onMessage = cb;
    }

    public void LoadURL(string address)
    {
        url = address;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
        visible = v;
    }

    public void ReceivePageMessage(string text)
    {
        if (onMessage != null)
        {
            onMessage(text);
        }
    }
}
