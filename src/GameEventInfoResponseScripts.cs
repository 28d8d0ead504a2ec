using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// infoList may be null when result is not SUCCESS, so logging checks it first.
/// </summary>
public struct GameEventInfoResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    // 이벤트 정보들(result가 SUCCESS일 때 null 아님)
    public List<GameEventInfo> infoList;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<GameEventInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        // Unlike the array fields elsewhere, a null list is skipped here and does not throw.
        if (infoList != null)
        {
            foreach (GameEventInfo item in infoList)
            {
                sb.AppendFormat("{0}", item.ToString());
            }
        }

        return sb.ToString();
    }
}

/// <summary>
/// One event's kind and its start and end times.
/// </summary>
public struct GameEventInfo
{
    // 이벤트 종류
    public GameEventKind kind;

    // 시작 일시
    public DateTime startTime;

    // 종료 일시
    public DateTime endTime;

    /// <summary>
    /// 이벤트 정보 값을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("kind : {0}, ", kind);
        sb.AppendFormat("startTime : {0}, ", startTime);
        sb.AppendFormat("endTime : {0}\n", endTime);

        return sb.ToString();
    }
}
