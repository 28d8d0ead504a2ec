using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 우편함의 메일 한 칸. One slot of DorrilioMailPanel's pool; tapping an unread mail reads it, which
/// is the one place that sends ReadMail.
/// </summary>
public class DorrilioMailBox : MonoBehaviour
{
    public UILabel lbTitle;
    public UILabel lbContent;
    public UILabel lbTime;
    public GameObject ReadLable;
    public UIButton btnMail;

    public int MailNo;
    public bool isRead;

    void Awake()
    {
        EventDelegate.Add(btnMail.onClick, Click_Mail);
    }

    public void SetMail(MailInfo mailinfo)
    {
        MailNo = mailinfo.mailNo;
        lbTitle.text = mailinfo.title;
        lbContent.text = mailinfo.content;
        lbTime.text = mailinfo.rcvTime.ToString("yyyy-MM-dd HH:mm");
        isRead = mailinfo.hasRead;
        SetReadLable(isRead);
    }

    public void SetReadLable(bool read)
    {
        ReadLable.SetActive(read);
    }

    /// <summary>
    /// Clears the slot so a later search by mail number cannot match it again.
    /// </summary>
    public void RemoveMail()
    {
        MailNo = 0;
        isRead = false;
        SetReadLable(false);
        gameObject.SetActive(false);
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 메일 읽기 요청. A mail already read sends nothing; the slot turns read when the server answers.
    /// </summary>
    void Click_Mail()
    {
        if (isRead)
        {
            return;
        }
        SoundManager.instance.Buttoneffectpaly();

        ReadMailRequest req = new ReadMailRequest();
        req.userId = GlobalManager.instance.user.userId;
        req.mailNo = MailNo;

        Dictionary<byte, object> par = ReadMailRequestParameters.GetParameters(req);
        ClientPeer.instance.SendOperation(OperationCode.ReadMail, par);
    }
}
