using System;
using System.Text;

/// <summary>
/// Invitation state; itemArray lists the reward for each Nth invite of the day.
/// </summary>
public struct InviteInfoResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    // 초대 횟수
    public int inviteDay;

    // 마지막 초대 날짜와 시간
    public DateTime inviteTime;

    // 현재 보상 사항 배열
    public InviteItem[] itemArray;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<InviteInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("inviteDay : {0}\n", inviteDay);
        sb.AppendFormat("inviteTime : {0}\n", inviteTime);
        // A failure reply may carry no itemArray, printed as none.
        foreach (InviteItem item in itemArray ?? new InviteItem[0])
        {
            sb.AppendFormat("{0}", item.ToString());
        }

        return sb.ToString();
    }
}

/// <summary>
/// 초대보상 데이터 구조체
/// </summary>
public struct InviteItem
{
    // 순서(1. 2. 3. … 기준일에 N번째 초대)
    public int day;

    // 보상 종류. GameConstants 의 ITEM_KIND_XXX 상수들 중 하나
    public ItemKind kind;

    // kind 보상 수량(골드는 골드의 세자리 마다 0을 뺀 정수, 100,000은 100이 되고 1은 그대로 1)
    public long count;

    /// <summary>
    /// 초대보상 데이터 값을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("day : {0}, ", day);
        sb.AppendFormat("kind : {0}, ", kind);
        sb.AppendFormat("count : {0}\n", count);

        return sb.ToString();
    }
}
