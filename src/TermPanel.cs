/*
 * Shows a terms-agreement panel while no agreement is stored, and records agreement in PlayerPrefs
 * so the panel stays hidden afterwards. The two term texts are loaded from Resources, and the
 * Shdow object is hidden only while both term toggles are checked.
 */
using UnityEngine;

public class TermPanel : MonoBehaviour
{
    public GameObject Term;
    public UILabel Term1Label;
    public UILabel Term2Label;
    public UIToggle term1Toggle;
    public UIToggle term2Toggle;
    public UIButton OkButton;
    public UIButton TermMoreButton;
    public GameObject Shdow;
    public bool TermInspect = false;

    //약관 동의 확인
    void Awake()
    {
        if (!PlayerPrefs.HasKey("TERMFIRS"))
        {
            Term.gameObject.SetActive(true);
        }
        else
        {
            Term.gameObject.SetActive(false);
        }
     
        // TermInspect forces the panel to show even after agreement has been stored.
        if(TermInspect)
        {
            Term.gameObject.SetActive(true);
        }
    }

    void Start ()
    {

        TextAsset ta1 = Resources.Load("Term/Term_01") as TextAsset;
        TextAsset ta2 = Resources.Load("Term/Term_02") as TextAsset;
        Term1Label.text = ta1.text;
        Term2Label.text = ta2.text;
        EventDelegate.Add(OkButton.onClick, Click_OkButton);
        EventDelegate.Add(TermMoreButton.onClick, Click_TermMoreButton);

    }


    /// <summary>
    /// 두개의 토글이 동시에 체크되면 그림자가 사라진다.
    /// </summary>
    private void Update()
    {
        // Runs every frame but calls SetActive only when the state has to change.
        if (term1Toggle.value && term2Toggle.value)
        {
            if (Shdow.activeSelf) Shdow.SetActive(false);
        }
        else
        {
            if (!Shdow.activeSelf) Shdow.SetActive(true);
        }
    }

    /// <summary>
    /// 체킹 되어지면 다음 로그인바터는 카페 약관 버튼을 보여주지 않는다.
    /// </summary>
    void Click_OkButton()
    {
        // Stores the key that Awake checks, then deactivates this component's own object.
        PlayerPrefs.SetInt("TERMFIRS", 1);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 이용약관 더보기 버튼을 누르면 링크를 실행한다.
    /// </summary>
    void Click_TermMoreButton()
    {
        Application.OpenURL("https://community.example/terms");
    }
}
