using UnityEngine;

public class DorrilioRecordPanel : MonoBehaviour
{
    public GameObject RecordData;
    public Transform RecordDatabox;
    public UIGrid RecordGird;
    public GameObject LargeRecord;
    public UIButton ExitButton;


    /// <summary>
    /// Hides the large panel right away at startup.
    /// </summary>
    void Start ()
    {
        EventDelegate.Add(ExitButton.onClick, Click_ExitButton);
        Click_ExitButton();      
    }
    

    /// <summary>
    /// 전적 카드들을 판별하여 세팅
    /// </summary>
    /// <param name="userscore"></param>
    public void RecordInit(SimpleScore[] userscore)
    {
        // The cards of an earlier opening go first, so each opening lists every hand once.
        for (int i = RecordDatabox.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(RecordDatabox.GetChild(i).gameObject);
        }
        for(int i = 0; i < userscore.Length; i++)
        {
            GameObject go = Instantiate(RecordData, RecordDatabox);
            DorrilioRecordData data = go.GetComponent<DorrilioRecordData>();
            data.SetRecordData(userscore[i]);
        }

        RecordGird.enabled = true;
        RecordGird.repositionNow = true;
        RecordGird.Reposition();
    }


    /// <summary>
    /// 닫기 버튼 누르면 설정창 사라짐
    /// </summary>
    void Click_ExitButton()
    {
        LargeRecord.gameObject.SetActive(false);
    }
}
