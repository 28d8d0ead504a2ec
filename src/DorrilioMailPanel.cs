/*
 * Drives a mailbox screen built on a fixed pool of mail slots taken from the children of
 * MaillBoxObj. Server replies come in through the public methods. SetMailBox fills the first slots
 * in order, SearchReadMail and SearchDeleteMail update one slot by mail number, and
 * SearchAllDeleteMaill hides every read slot and lays the grid out again. Outgoing requests go
 * through RequestMailBox and RequestDeleteMail, which pack the current user id into a request and
 * send it over ClientPeer. The delete-all click sends the read mail numbers and asks for a fresh
 * mailbox 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DorrilioMailPanel : MonoBehaviour
{
    public GameObject LargetMail;
    public Transform MaillBoxObj;
    public UIGrid MailBoxGrid;
    public GameObject EmptyLabel;
    public UIButton BackButton;
    public UIButton AllDeleteButton;
    public LobbyManager lobbyManager;

    /// <summary>
    /// Slot pool, filled in sibling order at Start; SearchDeleteMail and the delete-all click
    /// always loop over 30 entries, matching this size.
    /// </summary>
    public DorrilioMailBox[] MailBox = new DorrilioMailBox[30];
    private List<int> mailnolist = new List<int>();


    /// <summary>
    /// Count of mails from the last SetMailBox call; SearchReadMail searches only this many slots.
    /// </summary>
    private int mailnum;


    void Start ()
    {
        AssignmentMailBoxInfo();
        EventDelegate.Add(BackButton.onClick, Click_BackButton);
        EventDelegate.Add(AllDeleteButton.onClick, Click_AllDeleteButton);
    }
    /// <summary>
    /// 메일박스 오브젝트를 할당하는 함수입니다.
    /// </summary>
    void AssignmentMailBoxInfo()
    {
        // Slot i is the i-th child at Start, so the array order follows the initial hierarchy
        // order.
        int Count = MaillBoxObj.childCount;
        for(int i = 0; i < Count; ++i)
        {
            MailBox[i] = MaillBoxObj.GetChild(i).GetComponent<DorrilioMailBox>();
        }
    }


    /// <summary>
    /// 메일 내용들을 리셋시키는 함수
    /// </summary>
    public void ResetMailBox()
    {
        int Count = MaillBoxObj.childCount;
        for (int i = 0; i < Count; ++i)
        {
            // Puts each slot back at sibling index i, undoing the SetAsLastSibling moves made by
            // SearchAllDeleteMaill, then clears its read state and hides it.
            MailBox[i].transform.SetSiblingIndex(i);
            MailBox[i].isRead = false;
            MailBox[i].SetReadLable(false);
            MailBox[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 우편함을 세팅해주는 함수입니다.
    /// </summary>
    /// <param name="mailinfo">json 배열형태</param>
    public void SetMailBox(MailInfo[] mailinfo)
    {
        // An empty array shows EmptyLabel, and the loop below then fills nothing.
        if (mailinfo.Length <= 0)
        {
            EmptyLabel.SetActive(true);       
        }
        else
        {
            EmptyLabel.SetActive(false);
        }

        mailnum = mailinfo.Length;

        // Fills slots 0 to n-1 in order; slots from n on keep their previous state, and
        // ResetMailBox is what hides them. Example: 3 mails place slots 0, 1 and 2 at sibling
        // indices 0, 1 and 2 and set mailnum to 3.
        for (int i = 0; i < mailinfo.Length; ++i)
        {
            MailBox[i].transform.SetSiblingIndex(i);
            MailBox[i].SetMail(mailinfo[i]);
            MailBox[i].gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 돌아가기버튼
    /// </summary>
    void Click_BackButton()
    {
        // Asks the server for the mailbox again before closing, so the reply refreshes the list.
        RequestMailBox();
        LargetMail.SetActive(false);
        lobbyManager.TopWidgetAllActive();       
    }


    /// <summary>
    /// 모든 메일을 검사하여 읽은 상태로 만듭니다.
    /// </summary>
    /// <param name="mailno">서버에서 받은 Mail Ssequence(Select)</param>
    public void SearchReadMail(int mailno)
    {
        // Stops at the first slot whose MailNo matches; a number with no match changes nothing.
        for(int i = 0; i < mailnum; ++i)
        {
            if (MailBox[i].MailNo == mailno)
            {
                MailBox[i].isRead = true;
                MailBox[i].SetReadLable(MailBox[i].isRead);
                break;
            }
        }
    }


  
    /// <summary>
    /// 단일삭제 버튼을 눌렀을 경우 연결시킵니다.
    /// </summary>
    public void SearchDeleteMail(int mailno)
    {
        //번호를 비교해서 맞는 번호의 메일을 삭제한다.
        for (int i = 0; i < 30; ++i)
        {
            // Checks all 30 slots, not just mailnum, and removes only the first match.
            if (MailBox[i].MailNo == mailno)
            {
                MailBox[i].RemoveMail();
                break;
            }          
        }      
    }


    /// <summary>
    /// 모든메일 삭제를 누른 경우 호출합니다.
    /// </summary>
    public void SearchAllDeleteMaill()
    {
        int inspect = 0;

        for(int i = 0; i < MailBox.Length; ++i)
        {
            // Each read slot is hidden and moved to the end of the hierarchy, so the grid lays out
            // the visible mails first; its read flag is cleared so later scans skip it.
            if (MailBox[i].isRead)
            {
                MailBox[i].gameObject.SetActive(false);

                MailBox[i].transform.SetAsLastSibling(); //보이지 않은 메일을 맨 밑으로 보낸다. 
                                                         //나중에 재할당될 아이들이니까!

                MailBox[i].isRead = false;
                ++inspect;
            }
        }
        // Lays the grid out again so the hidden slots leave no gaps.
        RePositionMailBox();
    }

    /// <summary>
    /// 메일박스 그리드를 리포지션 시키는 함수
    /// </summary>
    public void RePositionMailBox()
    {
        // Enabling the grid, raising repositionNow and calling Reposition directly lays it out now
        // as well as on its next update.
        this.MailBoxGrid.enabled = true;
        this.MailBoxGrid.repositionNow = true;
        this.MailBoxGrid.Reposition();
    }


    /// <summary>
    /// 모든메일 삭제 버튼을 클릭했을 때
    /// </summary>
    void Click_AllDeleteButton()
    {
        mailnolist.Clear();
       
        int inspect = 0;

        // Collects the mail number of every read slot; for example, read slots holding numbers 12
        // and 15 give the array {12, 15}.
        for(int i = 0; i < 30; ++i)
        {
            if (MailBox[i].isRead)
            {
                mailnolist.Add(MailBox[i].MailNo);
                inspect++;
            }
        }

        int[] mailNoArray = new int[mailnolist.Count];

        for (int i = 0; i < mailnolist.Count; ++i)
            mailNoArray[i] = mailnolist[i];

        RequestDeleteMail(mailNoArray);
        // The refresh waits 0.3 seconds through stay, so it goes out after the delete request.
        StartCoroutine(stay());
    }


    /// <summary>
    /// 꼭 실행할 수 있도록 한다.
    /// </summary>
    /// <returns></returns>
    IEnumerator stay()
    {
        yield return new WaitForSeconds(0.3f);
        RequestMailBox();
    }


    /// <summary>
    /// 메일 삭제 요청배열
    /// </summary>
    /// <param name="maillarry"></param>
    void RequestDeleteMail(int[] maillarry)
    {
        // Packs the user id and mail numbers into byte-keyed parameters and sends them as the
        // DeleteMail operation.
        DeleteMailRequest req = new DeleteMailRequest();
        req.userId = GlobalManager.instance.user.userId;
        req.mailNoArray = maillarry;

       
        System.Collections.Generic.Dictionary<byte, object> par = DeleteMailRequestParameters.GetParameters(req);
        ClientPeer.instance.SendOperation(OperationCode.DeleteMail, par);
    }


    public int InspectOn()
    {
        int on = 0;

        // Counts slots whose own object is active, that is, mails currently shown.
        for(int i =0; i < MailBox.Length; ++i)
        {
            if(MailBox[i].gameObject.activeSelf)
            {
                ++on;
            }
        }

        return on;
    }


    /// <summary>
    /// 우편함 요청
    /// </summary>
    public void RequestMailBox()
    {
        MailboxRequest req = new MailboxRequest();
        req.userId = GlobalManager.instance.user.userId;

        System.Collections.Generic.Dictionary<byte, object> par = MailboxRequestParameters.GetParameters(req);
        ClientPeer.instance.SendOperation(OperationCode.Mailbox, par);
    }
}
