/*
 * Runs a page check in an embedded web view. Init creates the view and routes page messages to
 * CallBackMessage. StartWebView stores a confirm action, starts loading and shows the view.
 * CallBackMessage parses the JSON reply and calls the confirm action only when "res" is 0, and
 * pressing Escape while the view is shown stops loading and hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WebViewScript : MonoBehaviour
{
    public delegate void VoidDelegate();         // 함수 if를 run에 매개변수로 넘기기 위해 함수(if)를 위한 타입선언 (간단하게)

    string Url = "https://cert.example/mycert/certinfo.php";
    /// <summary>
    /// Created by Init, which must run before StartWebView uses it.
    /// </summary>
    private WebViewObject webViewObject;

    /// <summary>
    /// Set by StartWebView and cleared by Escape; the Escape handling acts only while it is true.
    /// </summary>
    public bool isEnable;
    private VoidDelegate confirmDelegate;

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (isEnable)
            {
                StopCoroutine("StartWebView3");
                webViewObject.SetVisibility(false);
                isEnable = false;
            }
        }
    }

    public void Init()
    {
        webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        webViewObject.transform.parent = transform;
        webViewObject.Init(
            (msg) =>
            {
                CallBackMessage(msg);
            },
            false,
            "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",          //13522) https://bugs.chromium.org/p/chromium/issues/detail?id=593541
            (msg) =>                        // OnError 콜백
            {
                // An error hides the view without calling the confirm action.
                Debug.Log(string.Format("CallOnError[{0}]", msg));
                webViewObject.SetVisibility(false);
            },
            (msg) =>                        // OnHttpError 콜백
            {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
            },
            true
		);

        webViewObject.SetMargins(0, 0, 0, 0);
    }

    public void StartWebView(VoidDelegate confirmAction)
    {
		confirmDelegate = confirmAction;

        // Stopping by name first keeps only one load running when StartWebView is called again.
        StopCoroutine("StartWebView3");
        StartCoroutine("StartWebView3");
        webViewObject.SetVisibility(true);
        isEnable = true;
    }

    IEnumerator StartWebView3()
    {

        // Url가 http fmf https로 시작할경우 실행
        if (Url.StartsWith("http"))
        {
            // A remote address loads directly, with spaces encoded as %20.
            webViewObject.LoadURL(Url.Replace(" ", "%20"));
        }
        else
        {
            // For a local path, files are copied from StreamingAssets to persistent storage in
            // this order, and the loop stops once the .html copy is loaded, so the .jpg is copied
            // before it.
            var exts = new string[]{
				".jpg",
				".html"  // 기본적으로 if를 거침
			};
            foreach (var ext in exts)
            {
                // Derives each file name from the .html name; for example, page.html becomes
                // page.jpg.
                var url = Url.Replace(".html", ext);
                var src = Path.Combine(Application.streamingAssetsPath, url);
                var dst = Path.Combine(Application.persistentDataPath, url);
                byte[] result = null;
                // On Android, StreamingAssets sits inside the package behind a URL-style path, so
                // it is read with WWW instead of File.
                if (src.Contains("://"))
                {  // for Android
                    var www = new WWW(src);
                    yield return www;
                    result = www.bytes;
                }
                else
                {
                    result = File.ReadAllBytes(src);
                }
                File.WriteAllBytes(dst, result);
                if (ext == ".html")
                {
                    webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
                    break;
                }
            }
        }
    }

	void CallBackMessage(string msg)
	{
		Debug.Log(string.Format("CallFromJS[{0}]", msg));

		// Json 파싱
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);

		// Only a res value of 0 counts as success.
		bool isSuccess = Convert.ToInt32(jsonData["res"].ToString()) == 0 ? true : false;
		string resMsg = jsonData["msg"].ToString();

		// On failure the view is hidden and confirmDelegate is not called.
		if (isSuccess == false)
		{
			webViewObject.SetVisibility(false);
			return;
		}
		else    // 성인인증 성공
		{
			Debug.Log(string.Format("CallFromJS[{0}, {1}]", msg, isSuccess.ToString()));

			Debug.Log("인증성공");
			confirmDelegate();
			webViewObject.SetVisibility(false);
		}
	}
}
