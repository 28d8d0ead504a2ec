using System;
using System.Text;

/// <summary>
/// Attendance state: count so far, last check time, and current and previous reward lists.
/// </summary>
public struct AttendInfoResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    // 출석 횟수
    public int attendDay;

    // 마지막 출석 날짜와 시간
    public DateTime attendTime;

    // 현재 보상 사항 배열
    public AttendItem[] itemArray;

    // 직전 보상 사항 배열
    public AttendItem[] lastArray;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<AttendInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("attendDay : {0}\n", attendDay);
        sb.AppendFormat("attendTime : {0}\n", attendTime);
        sb.AppendFormat("itemArray\n");
        // Both arrays must be non-null; either being null throws during logging.
        foreach (AttendItem item in itemArray)
        {
            sb.AppendFormat("{0}", item.ToString());
        }
        sb.AppendFormat("lastArray\n");
        foreach (AttendItem lastItem in lastArray)
        {
            sb.AppendFormat("{0}", lastItem.ToString());
        }

        return sb.ToString();
    }
}

/// <summary>
/// 출석부 보상 데이터 구조체
/// </summary>
public struct AttendItem
{
    // 받는 시점(N일후에)
    public int day;

    // 보상 종류. GameConstants 의 ITEM_KIND_XXX 상수들 중 하나
    public ItemKind kind;

    // kind 보상 수량(골드는 골드의 세자리 마다 0을 뺀 정수, 100,000은 100이 되고 1은 그대로 1)
    public long count;

    /// <summary>
    /// 출석부 보상 데이터 값을 콘솔에 출력하는 함수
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
