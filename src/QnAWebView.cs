using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Help-desk web view. Loads the QnA page with the user's id and nickname, and hides it on Escape
/// or on a message from the page.
/// </summary>
public class QnAWebView : MonoBehaviour
{
    private WebViewObject webViewObject;
    string productID;
    /// <summary>
    /// Update only handles Escape while this is true.
    /// </summary>
    public bool isEnable = false; //이놈을 키고 끌때 업데이트에서 검사를 활발히 할지를 정한다.
    static Action<string> tv;
 
    /// <summary>
    /// 템플릿으로 미리 만들어서 id와 유저를 붙인다.
    /// </summary>
    string Url = "{0}?id={1}&name={2}";


    /// <summary>
    /// 웹뷰를 초기화 한다
    /// </summary>
    public void Initalized()
    {
        //게임오브젝트의 컴포넌트를 추가.
        webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        webViewObject.transform.parent = transform;
        // Every error hides the view. The user agent string is passed to the web view as its UA.
        webViewObject.Init(
            cb: CallBackMessage,
            err: (msg) =>
            {
                Debug.Log(string.Format("CallOnError[{0}]", msg));
                webViewObject.SetVisibility(false);
                isEnable = false;

            },
            ld: (msg) =>
            {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
            },
            //가로화면 설정
            hzscr: true,
            //중요
            ua: "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53"
        );
        // Zero margins make the web view fill the whole screen.
        webViewObject.SetMargins(0, 0, 0, 0);

    }



    /// <summary>
    /// 웹뷰를 로드한다.
    /// </summary>
    public void LoadWebView()
    {
        // Coroutines started by string name can only be stopped by the same string, so these names
        // must match.
        StopCoroutine("LoadWebview");
        StartCoroutine("LoadWebview");
        webViewObject.SetVisibility(true);
        isEnable = true;
    }


    IEnumerator LoadWebview()
    {
        // The nickname is escaped, so reserved characters in it stay part of the name.
        string realUrl = string.Format("http://www.qna.example/qna.php?id={0}&name={1}",
            GlobalManager.instance.user.userId, Uri.EscapeDataString(GlobalManager.instance.user.nickname));
        webViewObject.LoadURL(realUrl.Replace(" ", "%20"));
        yield break;
    }

    /// <summary>
    /// 하드웨어 키를 업데이트에서 검사한다/ = 업데이트에서
    /// </summary>
    void Update()
    {
        // The Escape key is also the Android back key. It hides the view but does not destroy it.
        if (Input.GetKeyDown(KeyCode.Escape) && isEnable == true)
        {
            StopCoroutine("LoadWebview");
            webViewObject.SetVisibility(false);
            isEnable = false;
        }
    }


    /// <summary>
    /// 웹뷰에서 보내는 신호를 받아 처리함
    /// </summary>
    /// <param name="msg">신호</param>
    void CallBackMessage(string msg)
    {
        Debug.Log(string.Format("CallFromJS[{0}]", msg));
        // Convert.ToInt32 throws on a message that is not numeric. Both branches hide the view, so
        // any valid number closes it.
        bool uijingi = (Convert.ToInt32(msg) == 0) ? true : false;
        if (uijingi == false)
        {
            webViewObject.SetVisibility(false);
        }
        else
        {
            Debug.Log(string.Format("CallFromJS[{0}, {1}]", msg, uijingi.ToString()));
            webViewObject.SetVisibility(false);
        }
        isEnable = false;
    }


    public bool WebviewEnable
    {
        get { return isEnable; }
    }
}
